/*
 * Names six Xcode source-tree bases, with implicit values from ABSOLUTE at zero to SOURCE_ROOT at
 * five.
 */
namespace UnityEditor.XCodeEditor
{
	public enum TreeEnum
	{
		ABSOLUTE,
		GROUP,
		BUILT_PRODUCTS_DIR,
		DEVELOPER_DIR,
		SDKROOT,
		SOURCE_ROOT
	}
}
