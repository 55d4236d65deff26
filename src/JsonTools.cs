/*
 * Builds and reads server messages shaped as a two-element JSON array holding a function name and
 * a body; the Get methods pull these parts out by plain string search.
 */
using LitJson;

/// <summary>
/// 与服务器通信的消息格式：["函数名", "消息体"]
/// </summary>
public class JsonTools
{
    /// <summary>
    /// 函数名和字符串消息体组成消息
    /// </summary>
    public static string StrToJson(string funcName, string funcValue)
    {
        JsonData jd = new JsonData();
        // Adding to a new JsonData makes it an array, so the result looks like ["name","body"].
        jd.Add(funcName);
        jd.Add(funcValue);
        return jd.ToJson();
    }

    /// <summary>
    /// 函数名和JSON消息体组成消息，消息体作为字符串
    /// </summary>
    public static string JsonDataToJson(string funcName, JsonData funcValue)
    {
        return StrToJson(funcName, funcValue.ToJson());
    }

    /// <summary>
    /// JsonMapper解析不了时，取出消息中的函数名：第一个引号里的内容
    /// </summary>
    public static string GetFuncName(string str)
    {
        int start = str.IndexOf('"');
        // A missing opening quote or a missing closing quote yields an empty name.
        int end = start < 0 ? -1 : str.IndexOf('"', start + 1);
        if (end < 0)
        {
            return string.Empty;
        }
        return str.Substring(start + 1, end - start - 1);
    }

    /// <summary>
    /// JsonMapper解析不了时，取出消息中的消息体：函数名后面的逗号到最后一个方括号之间
    /// </summary>
    public static string GetFuncBody(string str)
    {
        string funcName = GetFuncName(str);
        // The search starts after the opening quote, the name and the closing quote, e.g. for
        // ["f","x"] the quote is at 1 and the name length is 1, so the search begins at 4, the
        // comma; the body is then "x", unquoted to x.
        int comma = str.IndexOf(',', str.IndexOf('"') + funcName.Length + 2);
        int end = str.LastIndexOf(']');
        if (comma < 0 || end < comma)
        {
            return string.Empty;
        }
        string body = str.Substring(comma + 1, end - comma - 1).Trim();
        // A quoted body loses its outer quotes and has its escaped quotes unescaped; other escapes
        // stay as they are.
        if (body.Length >= 2 && body[0] == '"' && body[body.Length - 1] == '"')
        {
            body = body.Substring(1, body.Length - 2).Replace("\\\"", "\"");
        }
        return body;
    }
}
