/*
 * Converts a string-to-string map to and from text such as a=1&b=[x,y], where the characters , [ ]
 * & = and backslash are escaped with a backslash. The string constructor walks the text with
 * paramStrFindIdentifier, which finds the next unescaped delimiter, and stores each pair after
 * toRealStr removes the escapes. toString and the setters add escapes with toStringCheck. Values
 * wrapped in square brackets are arrays: their inner escapes are kept, so getArray can later split
 * them on unescaped commas, and setArrayQParam nests whole serialized QParams inside them.
 */
using System.Collections.Generic;
using System.Text;

public class QParam
{
    /// <summary>
    /// Backing map for every getter and setter; its enumeration order is the order in which
    /// toString writes the pairs.
    /// </summary>
    public Dictionary<string, string> param;

    public QParam()
    {
        param = new Dictionary<string, string>();
    }

    /// <summary>
    /// Keeps a reference to the given dictionary rather than copying it, so changes made through
    /// either reference show in both; null gives an empty map.
    /// </summary>
    public QParam(Dictionary<string, string> param)
    {
        if (null != param)
        {
            this.param = param;
        }
        else
        {
            this.param = new Dictionary<string, string>();
        }
    }

    /// <summary>
    /// Parses left to right. Any exception, such as Substring failing when no ']' follows, or
    /// Dictionary.Add throwing on a repeated key, is caught and leaves the map empty rather than
    /// half filled.
    /// </summary>
    public QParam(string paramStr)
    {
        try
        {
            // Created before the null check, so a null input and the catch below both end with an
            // empty map, never a null one.
            param = new Dictionary<string, string>();
            if (null == paramStr)
            {
                return;
            }

            int nAndPos;
            int nEqualPos;
            int nArrayBeginPos;
            int nArrayEndPos;
            int nLen = paramStr.Length;
            // Each pass stores one pair starting at i and then leaves i on the '&' that ended it,
            // so the loop's ++i lands on the next key.
            for (int i = 0; i < paramStr.Length; ++i)
            {
                nAndPos = paramStrFindIdentifier(paramStr, "&", i);
                nArrayBeginPos = paramStrFindIdentifier(paramStr, "[", i);
                // array begin
                if ((nArrayBeginPos < nAndPos && nArrayBeginPos > 0) || (nAndPos == -1 && nArrayBeginPos > 0))
                {
                    // Array branch, taken when an unescaped '[' comes before the next '&'. For
                    // a=[x,y]&b=1 from i=0, '[' is at 2, '&' at 7, ']' at 6 and '=' at 1, so the
                    // key is a and the value is [x,y], brackets included, and i becomes 7.
                    nArrayEndPos = paramStrFindIdentifier(paramStr, "]", nArrayBeginPos);
                    nEqualPos = paramStrFindIdentifier(paramStr, "=", i);
                    string key = string.Empty;
                    string val = string.Empty;
                    // key=[(array)]
                    if (nEqualPos < nArrayBeginPos)
                    {
                        key = paramStr.Substring(i, nEqualPos - i);
                        val = paramStr.Substring(nEqualPos + 1, nArrayEndPos - nEqualPos);
                        if (key.Length > 0)
                        {
                            toRealStr(ref key);
                            toRealStr(ref val);
                            param.Add(key, val);
                        }
                        i = nArrayEndPos + 1;
                    }
                    else// invalid
                    {
                        // An '=' that comes after the '[' means the bracket belongs to the key, so
                        // the whole span through ']' is dropped.
                        i = nArrayEndPos + 1;
                    }
                }
                else if ((nAndPos < nArrayBeginPos && nAndPos > 0) || (nArrayBeginPos == -1 && nAndPos > 0))
                {
                    // Plain pair ended by an unescaped '&'. For k=v&x=y from i=0, '=' is at 1 and
                    // '&' at 3, so the key is k and the value has length 3-1-1=1, which gives v.
                    nEqualPos = paramStrFindIdentifier(paramStr, "=", i);
                    string key = string.Empty;
                    string val = string.Empty;
                    // key=val&
                    if (nEqualPos < nAndPos)
                    {
                        key = paramStr.Substring(i, nEqualPos - i);
                        val = paramStr.Substring(nEqualPos + 1, nAndPos - nEqualPos - 1);
                        if (key.Length > 0)
                        {
                            toRealStr(ref key);
                            toRealStr(ref val);
                            param.Add(key, val);
                        }
                        i = nAndPos;
                    }
                    else// invalid
                    {
                        i = nAndPos;
                    }
                }
                else // no [ and &
                {
                    // Last pair, with no '[' or '&' left. It needs an '=' with at least one
                    // character after it, so a trailing key= with an empty value is not stored.
                    string key = string.Empty;
                    string val = string.Empty;
                    // parse [key=val] or &key=val to end
                    nEqualPos = paramStrFindIdentifier(paramStr, "=", i);
                    if (nEqualPos > 0 && nAndPos == -1 && nLen - nEqualPos - 1 > 0)
                    {
                        key = paramStr.Substring(i, nEqualPos - i);
                        val = paramStr.Substring(nEqualPos + 1, nLen - nEqualPos - 1);
                        if (key.Length > 0)
                        {
                            toRealStr(ref key);
                            toRealStr(ref val);
                            param.Add(key, val);
                        }
                        i = nAndPos;
                    }// invalid
                    return;
                }
            }
        }
        catch
        {
            param.Clear();
        }
    }

    // find special str
    private int paramStrFindIdentifier(string paramStr, string str, int startPos)
    {
        // Returns the index of the first str at or after startPos that is not escaped, or -1. A
        // match is escaped when an odd number of backslashes directly precede it, counted back no
        // further than startPos. In a\=b=c the '=' at 2 has one backslash before it, so the search
        // resumes at 3 and returns 4.
        int pos = startPos;
        while (true)
        {
            pos = paramStr.IndexOf(str, pos);
            if (pos != -1)
            {
                if (pos == 0 || pos == 1)
                {
                    return pos;
                }
                int nSlashCount = 0;
                for (int j = pos - 1; j >= startPos; --j)
                {
                    if (paramStr[j] == '\\')
                    {
                        ++nSlashCount;
                    }
                    else
                    {
                        break;
                    }
                }
                if (nSlashCount % 2 == 1)
                {
                    ++pos;
                }
                else
                    return pos;
            }
            else
            {
                return pos;
            }
        }
    }

    // decode
    private void toRealStr(ref string str)
    {
        // Bracketed values are left as they are, so their escaped commas survive for getArray to
        // split.
        if (str.Length >= 2 && str[0] == '[' && str[str.Length - 1] == ']')
        {
            return;
        }

        // Removes each escaping backslash. After a removal, str[i] is the escaped character; if
        // that is also a backslash, i moves past it, so two backslashes become one kept backslash.
        // A backslash that is the last character stays, and the loop ends.
        int i = 0;
        while (true)
        {
            i = str.IndexOf('\\', i);
            if (i < str.Length - 1 && i >= 0)
            {
                str = str.Remove(i, 1);
                if (str[i] == '\\')
                {
                    i += 1;
                }

            }
            else
            {
                break;
            }
        }
    }

    // encode
    private void toStringCheck(ref string str)
    {
        if (null == str)
        {
            return;
        }

        // Strings that are already bracketed pass through, so array values built by setArray are
        // not escaped a second time.
        if (str.Length >= 2 && str[0] == '[' && str[str.Length - 1] == ']')
        {
            return;
        }

        // Puts a backslash before each special character, and i skips past the inserted character
        // so it is not escaped again; a=b becomes a\=b.
        for (int i = 0; i < str.Length; ++i)
        {
            if (str[i] == ',' || str[i] == '[' || str[i] == ']' || str[i] == '&' || str[i] == '=' || str[i] == '\\')
            {
                str = str.Insert(i, "\\");
                i += 1;
            }
        }
    }

    // QParam to String
    public string toString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> i in param)
        {
            string key = i.Key;
            string val = i.Value;

            toStringCheck(ref key);
            toStringCheck(ref val);

            // Only pairs after the first get a leading '&', so {a:1,b:2} writes a=1&b=2 and an
            // empty map writes an empty string.
            if (sb.Length == 0)
            {
                sb.AppendFormat("{0}={1}", key, val);
            }
            else
            {
                sb.AppendFormat("&{0}={1}", key, val);
            }
        }
        return sb.ToString();
    }

    // get String
    public string getString(string key)
    {
        // A missing key gives an empty string, so a stored empty value and an absent key read the
        // same.
        if (param.ContainsKey(key))
        {
            try
            {
                return param[key];
            }
            catch { }
        }
        return string.Empty;
    }

    // set String
    public void setString(string key, string value)
    {
        // Null or empty keys are ignored; an existing key is overwritten, unlike the parser, which
        // uses Add.
        if (null == key || key.Length == 0)
        {
            return;
        }
        param[key] = value;
    }

    // get Int
    public int getInt(string key, int defValue = 0)
    {
        if (param.ContainsKey(key))
        {
            string val = param[key];
            try
            {
                // A value that int.Parse rejects, such as 1.5, falls back to defValue, the same as
                // a missing key.
                return int.Parse(val);
            }
            catch { }
        }
        return defValue;
    }

    // set Int
    public void setInt(string key, int value)
    {
        if (null == key || key.Length == 0)
        {
            return;
        }
        param[key] = value.ToString();
    }

    // get List<string>
    public List<string> getArray(string key)
    {
        string str = getString(key);
        List<string> array = new List<string>();

        // Needs a bracketed value longer than two characters; [] and values that are not arrays
        // give an empty list.
        if (str.Length > 2 && str[0] == '[' && str[str.Length - 1] == ']')
        {
            // Splits on unescaped commas from index 1, and the last item ends before the closing
            // ']'. In [a,b\,c] the comma at 2 gives a, and the comma at 5 is escaped, so the rest,
            // b\,c, becomes b,c after toRealStr.
            for (int i = 1; i < str.Length; )
            {
                int j = paramStrFindIdentifier(str, ",", i);
                if (-1 == j)
                {
                    string v = str.Substring(i, str.Length - 1 - i);
                    toRealStr(ref v);
                    array.Add(v);
                    break;
                }
                string v1 = str.Substring(i, j - i);
                toRealStr(ref v1);
                array.Add(v1);
                i = j + 1;
            }
        }
        return array;
    }

    // get List<string> and not toRealStr
    public List<string> getArrayOriginal(string key)
    {
        // Splits the same way as getArray, but items keep their backslash escapes, so b\,c stays
        // as written.
        string str = getString(key);
        List<string> array = new List<string>();

        if (str.Length > 2 && str[0] == '[' && str[str.Length - 1] == ']')
        {
            for (int i = 1; i < str.Length; )
            {
                int j = paramStrFindIdentifier(str, ",", i);
                if (-1 == j)
                {
                    string v = str.Substring(i, str.Length - 1 - i);
                    array.Add(v);
                    break;
                }
                string v1 = str.Substring(i, j - i);
                array.Add(v1);
                i = j + 1;
            }
        }
        return array;
    }

    // set List<string>
    public void setArray(string key, List<string> value)
    {
        if (null == key || key.Length == 0)
        {
            return;
        }
        // Escapes each item and joins them with commas inside brackets: a and b,c become [a,b\,c],
        // and a null or empty list stores [].
        string str = "[";

        if (null != value && value.Count > 0)
        {
            for (int i = 0; i < value.Count; ++i)
            {
                string v = value[i];
                toStringCheck(ref v);
                str += v;
                str += ",";
            }
            str = str.Remove(str.Length - 1, 1);
        }
        str += "]";
        setString(key, str);
    }
    //get List<QParam>
    public List<QParam> getArrayQParam(string key)
    {
        // getArray returns items already unescaped, so each is a plain a=1&b=2 string for the
        // string constructor; items that parse to no pairs are left out.
        List<string> strList = getArray(key);
        List<QParam> qParamList = new List<QParam>();
        if (strList.Count > 0)
        {
            foreach (string str in strList)
            {
                QParam q = new QParam(str);
                if (q.param.Count > 0)
                    qParamList.Add(q);
            }
        }
        return qParamList;
    }

    //set List<QParam>
    public void setArrayQParam(string key, List<QParam> value)
    {
        if (null == key || key.Length == 0)
        {
            return;
        }
        string str = "[";

        if (null != value && value.Count > 0)
        {
            // Nested strings are escaped as setArray's items are, so getArrayQParam splits only
            // between them.
            foreach (QParam q in value)
            {
                // {a:1} serializes to a=1, is escaped to a\=1 and is stored as [a\=1];
                // getArrayQParam unescapes it back to a=1.
                string s = q.toString();
                toStringCheck(ref s);
                if (s.Length > 0)
                {
                    str += s;
                    str += ",";
                }
            }
            str = str.Remove(str.Length - 1, 1);
        }
        str += "]";
        setString(key, str);
    }
}
