/*
 * Msg joins its arguments in order in one shared StringBuilder, cleared first by setting Length to
 * 0, and returns the result as a new string on each call.
 */
using UnityEngine;
using System.Text;

public static class ZGLog
{
    static StringBuilder _sb = new StringBuilder();
    public static void LogWarning(string str)
    {

    }

    public static void Log(string str)
    {

    }
    public static void LogError(string str)
    {

    }
    public static string Msg(params string[] str)
    {
        _sb.Length = 0;
        for (int i = 0; i < str.Length; i++)
        {
            _sb.Append(str[i]);
        }
        return _sb.ToString();
    }
}
