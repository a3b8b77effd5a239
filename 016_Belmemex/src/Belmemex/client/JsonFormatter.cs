/*
 * Pretty-prints a JSON-like string by walking it one character at a time. While walking, it tracks
 * whether it is inside a quoted string and how deep the bracket nesting is. Outside strings,
 * opening brackets and commas start a new line indented by Indent repeated once per level, and
 * closing brackets step back one level. Also outside strings, colons gain surrounding spaces and
 * whitespace is dropped, while inside strings every character is copied unchanged. The Extensions
 * helpers supply the indentation repeat and the backslash count that decides whether a quote ends
 * a string.
 */
using System;
using System.Text;

namespace Belmemex.client
{
    //
    // Summary:
    //     Defines a JsonFormatter to Json using JavaScriptSerializer
    //
    // Variable(s):
    //     Indent
    //
    // Function(s):
    //     TextFormatter
    //
    public class JsonFormatter
    {
        /// <summary>
        /// Public and static, so changing it alters the indentation of every later TextFormatter
        /// call in the process.
        /// </summary>
        public static string Indent = "    ";
        /// <summary>
        /// Example: {"a":1,"b":[2]} comes out as six lines: "{", then "    "a" : 1,", then "    "b"
        /// : [", then "        2", then "    ]", then "}".
        /// </summary>
        public static string TextFormatter(string input)
        {

            // The capacity is only a starting size for the builder; the output may be shorter or
            // longer.
            var result = new StringBuilder(input.Length * 2);

            // Null while outside a string; otherwise it holds the quote character that opened the
            // string, so a single quote inside a double-quoted string does not end it.
            char? curQuoteChar = null;
            int indent = 0;
            for (int i = 0; i < input.Length; ++i)
            {
                var ch = input[i];

                switch (ch)
                {
                    case '{':
                    case '[':
                        result.Append(ch);
                        if (!curQuoteChar.HasValue)
                        {
                            result.AppendLine();
                            // The pre-increment makes the contents one level deeper than the
                            // bracket itself.
                            result.Append(Indent.Repeat(++indent));
                        }
                        break;
                    case '}':
                    case ']':
                        if (curQuoteChar.HasValue)
                        {
                            result.Append(ch);
                        }
                        else
                        {
                            result.AppendLine();
                            // The pre-decrement puts the closing bracket back at its parent's
                            // level; more closers than openers outside strings would make the
                            // count negative, and StringBuilder.Insert throws
                            // ArgumentOutOfRangeException on a negative count.
                            result.Append(Indent.Repeat(--indent));
                            result.Append(ch);
                        }
                        break;
                    case '"':
                    case '\'':
                        result.Append(ch);
                        if (curQuoteChar.HasValue)
                        {
                            // A quote closes the string only when it matches the opening quote and
                            // is preceded by an even number of backslashes.
                            if (ch == curQuoteChar.Value && !input.IsEscaped(i))
                                curQuoteChar = null;
                        }
                        else
                        {
                            // Any quote seen outside a string opens one, with no escape check.
                            curQuoteChar = ch;
                        }
                        break;
                    case ',':
                        result.Append(ch);
                        if (!curQuoteChar.HasValue)
                        {
                            result.AppendLine();
                            result.Append(Indent.Repeat(indent));
                        }
                        break;
                    case ':':
                        if (curQuoteChar.HasValue)
                            result.Append(ch);
                        else
                            result.Append(" : ");
                        break;
                    default:
                        // Whitespace between tokens is discarded so that only the inserted
                        // newlines and indentation shape the layout.
                        if (!curQuoteChar.HasValue && char.IsWhiteSpace(ch))
                            continue;

                        result.Append(ch);
                        break;

                }
            }
            return result.ToString();
        }
    }

    //
    // Summary:
    //     Defines a string extensions
    //
    static class Extensions
    {
        //
        // Summary:
        //     Repeat string
        //
        // Parameters:
        //   str
        //
        //   count
        // Returns:
        //     str
        //
        public static string Repeat(this string str, int count)
        {
            // Insert places count copies of str at position 0, so a count of 0 yields an empty
            // string.
            return new StringBuilder().Insert(0, str, count).ToString();
        }

        //
        // Summary:
        //     Test if string is an Escaped
        //
        // Parameters:
        //   index
        //
        // Returns:
        //     Test value
        //
        #pragma warning disable CS1591
        public static bool IsEscaped(this string str, int index)
        {
            // Walks backwards over consecutive backslashes and flips the flag for each one, so an
            // odd count means escaped; index 0 returns false because nothing precedes it.
            bool escaped = false;
            //count escape characters going backwards
            while (index > 0 && str[--index] == '\\')
                escaped = !escaped;
            return escaped;
        }

        /// <summary>
        /// Copies the whole builder to a string on each call and then applies the string overload.
        /// </summary>
        public static bool IsEscaped(this StringBuilder str, int index)
        {
            return str.ToString().IsEscaped(index);
        }
    }
}
