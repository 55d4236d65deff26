/*
 * Lists three plist format choices: automatic, binary and XML.
 */
namespace PlistCS {
	public enum plistType {
		Auto,
		Binary,
		Xml
	}
	
}
