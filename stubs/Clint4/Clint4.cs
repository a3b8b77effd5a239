// Stand-in for clint4.exe, the outside conversion runtime that the statement import (020 DTS
// ClintExecute) and the payment file integration (020 PAY m_ClintExecutePay) start:
//   clint4 -i<include folder> <script .cli> <input file> [...] <output file> [-outputfile:<file>] [-linkfile:<file>] [-cset:<cset>]
// The runtime's scripts are not here: the script's name picks one of the two conversions written
// below, done from the input file. AFB120E_2_NEXTBKMVT (French CFONB 120-character statement)
// and MT940_2_NEXTBKMVT (SWIFT MT940 statement) write the statements and entries of the input as
// NEXTBKMVT JSON (the root, Statement and Entry fields the statement import of 004 reads) to the
// output file (-outputfile: or the last file argument) and the log of the run to <output>.LOG;
// an input they cannot read gives the JSON with its ErrorCode/ErrorMessage, and exit code 1.
// The payment scripts (include folder ...Payment, run by 020 PAY payfile) pass their input through:
// GetClintFile.cli <code> prints the name of the script of that code, PAYFILE_<code>.cli; any other
// payment script copies its input file to the output (-outputfile:) and to the link file
// (-linkfile:) when one is named, exit code 0.
// Any other script (other formats) is not converted: the log says so, no output is written, exit code 1.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;

namespace Clint4
{
    public static class Program
    {
        private static readonly List<string> s_log = new List<string>();

        public static int Main(string[] args)
        {
            string script = args.FirstOrDefault(a => !a.StartsWith("-"));
            List<string> files = args.Where(a => !a.StartsWith("-")).Skip(1).ToList();
            bool payment = args.Any(a => a.StartsWith("-i") && a.TrimEnd('\\', '/').EndsWith("Payment", StringComparison.OrdinalIgnoreCase));
            if (payment && script != null && Regex.IsMatch(script, "(^|[\\\\/])GetClintFile\\.cli$", RegexOptions.IgnoreCase) && files.Count == 1)
            {
                Console.WriteLine("PAYFILE_" + files[0] + ".cli");
                return 0;
            }
            string output = args.Where(a => a.StartsWith("-outputfile:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(12)).FirstOrDefault()
                ?? (files.Count > 1 ? files.Last() : null);
            if (script == null || files.Count == 0 || string.IsNullOrEmpty(output))
            {
                Console.Error.WriteLine("usage: clint4 -i<include folder> <script.cli> <input file> <output file>");
                return 2;
            }
            string input = files[0];
            // The script name without its folder (the caller's path uses backslashes) and suffix.
            string name = Regex.Replace(script.Split('\\', '/').Last(), "(_Main)?\\.cli$", "", RegexOptions.IgnoreCase).ToUpperInvariant();
            s_log.Add("clint4 stand-in run " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            s_log.Add("Script : " + script);
            s_log.Add("Input  : " + input);
            s_log.Add("Output : " + output);

            if (payment)
            {
                string link = args.Where(a => a.StartsWith("-linkfile:", StringComparison.OrdinalIgnoreCase)).Select(a => a.Substring(10)).FirstOrDefault();
                if (!File.Exists(input))
                {
                    Log("Error  : input file [" + input + "] not found");
                    Console.Error.WriteLine(s_log.Last());
                    File.WriteAllLines(output + ".LOG", s_log);
                    return 1;
                }
                File.Copy(input, output, true);
                if (!string.IsNullOrEmpty(link)) File.Copy(input, link, true);
                Log("Result : payment script [" + name + "] passed the input through");
                File.WriteAllLines(output + ".LOG", s_log);
                return 0;
            }

            Func<string[], List<Dictionary<string, object>>> convert = null;
            string source = "";
            if (name == "AFB120E_2_NEXTBKMVT" || name == "AFB120_2_NEXTBKMVT") { convert = Afb120; source = "AFB120"; }
            else if (name == "MT940_2_NEXTBKMVT") { convert = Mt940; source = "MT940"; }
            if (convert == null)
            {
                Log("Error  : no conversion for script [" + name + "] in the stand-in (AFB120E_2_NEXTBKMVT and MT940_2_NEXTBKMVT only)");
                Console.Error.WriteLine(s_log.Last());
                File.WriteAllLines(output + ".LOG", s_log);
                return 1;
            }

            var root = new Dictionary<string, object> { ["GenericType"] = "NEXTBKMVT", ["SourceType"] = source };
            int rc = 0;
            try
            {
                if (!File.Exists(input)) throw new FileNotFoundException("Input file [" + input + "] not found");
                string[] records = Records(File.ReadAllText(input, Encoding.GetEncoding("iso-8859-1")), source == "AFB120");
                Log("Read   : " + records.Length + " line(s)");
                List<Dictionary<string, object>> statements = convert(records);
                if (statements.Count == 0) throw new FormatException("No " + source + " statement in the input");
                long entries = statements.Sum(s => ((List<Dictionary<string, object>>)s["Entry"]).Count);
                root["NbofStatements"] = statements.Count;
                root["NbofEntries"] = entries;
                root["ErrorCode"] = "0";
                root["ErrorString"] = "";
                root["ErrorMessage"] = "";
                root["Statement"] = statements;
                Log("Result : " + statements.Count + " statement(s), " + entries + " entr" + (entries == 1 ? "y" : "ies"));
            }
            catch (Exception e)
            {
                root["NbofStatements"] = 0;
                root["NbofEntries"] = 0;
                root["ErrorCode"] = "1";
                root["ErrorString"] = e.GetType().Name;
                root["ErrorMessage"] = e.Message;
                Log("Error  : " + e.Message);
                Console.Error.WriteLine(e.Message);
                rc = 1;
            }
            root["Log"] = string.Join(" | ", s_log);
            File.WriteAllText(output, new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Serialize(root), new UTF8Encoding(false));
            File.WriteAllLines(output + ".LOG", s_log);
            return rc;
        }

        private static void Log(string line)
        {
            s_log.Add(line);
        }

        /// <summary>The input's lines; a CFONB file without line breaks is cut every 120 characters.</summary>
        private static string[] Records(string text, bool fixedLength)
        {
            if (fixedLength && text.IndexOf('\n') < 0 && text.Length > 120)
                return Enumerable.Range(0, (text.Length + 119) / 120).Select(i => text.Substring(i * 120, Math.Min(120, text.Length - i * 120))).ToArray();
            return text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').Where(l => l.Trim().Length > 0).ToArray();
        }

        private static string Date(DateTime d)
        {
            return d.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, object> Statement(string format, int position, int id)
        {
            return new Dictionary<string, object>
            {
                ["Format"] = format, ["SourcePosition"] = position, ["StatementId"] = id,
                ["Entry"] = new List<Dictionary<string, object>>()
            };
        }

        private static void Balance(Dictionary<string, object> statement, string kind, decimal signed, string currency, DateTime date)
        {
            statement[kind + "Amount"] = Math.Abs(signed);
            statement[kind + "Currency"] = currency;
            statement[kind + "CreditIndicator"] = signed >= 0;
            statement[kind + "DateTime"] = Date(date);
        }

        /// <summary>Logs the statement and whether opening balance plus entries gives the closing balance.</summary>
        private static void Close(Dictionary<string, object> s, decimal opening, decimal movements, decimal? closing)
        {
            var entries = (List<Dictionary<string, object>>)s["Entry"];
            s["StatementNbrEntry"] = entries.Count;
            Log("Statement " + s["StatementId"] + ": account " + s["AccountId"] + " " + s["AccountCurrency"] + ", opening " + opening.ToString(CultureInfo.InvariantCulture)
                + ", " + entries.Count + " entr" + (entries.Count == 1 ? "y" : "ies") + " (" + movements.ToString("+0.##;-0.##;0", CultureInfo.InvariantCulture) + ")"
                + ", closing " + (closing.HasValue ? closing.Value.ToString(CultureInfo.InvariantCulture) : "missing"));
            if (!closing.HasValue)
                Log("Warning: statement " + s["StatementId"] + " has no closing balance");
            else if (opening + movements != closing.Value)
                Log("Warning: statement " + s["StatementId"] + ": opening balance and entries give " + (opening + movements).ToString(CultureInfo.InvariantCulture) + ", not the closing balance");
        }

        #region AFB120 (CFONB 120)

        // Signed CFONB amount: the last character carries the last digit and the sign ({, A-I
        // positive 0-9; }, J-R negative 0-9); p_iDecimals digits are decimals.
        private static decimal AfbAmount(string field, int decimals, int record)
        {
            string digits = field.Substring(0, field.Length - 1);
            char last = field[field.Length - 1];
            int digit; bool negative;
            if (last == '{') { digit = 0; negative = false; }
            else if (last == '}') { digit = 0; negative = true; }
            else if (last >= 'A' && last <= 'I') { digit = last - 'A' + 1; negative = false; }
            else if (last >= 'J' && last <= 'R') { digit = last - 'J' + 1; negative = true; }
            else if (char.IsDigit(last)) { digit = last - '0'; negative = false; }
            else throw new FormatException("Record " + record + ": amount [" + field + "] is not a CFONB amount");
            if (!digits.All(char.IsDigit)) throw new FormatException("Record " + record + ": amount [" + field + "] is not a CFONB amount");
            decimal value = decimal.Parse(digits + digit, CultureInfo.InvariantCulture);
            for (int i = 0; i < decimals; i++) value /= 10;
            return negative ? -value : value;
        }

        private static DateTime AfbDate(string field, int record)
        {
            DateTime date;
            if (!DateTime.TryParseExact(field, "ddMMyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new FormatException("Record " + record + ": date [" + field + "] is not DDMMYY");
            return date;
        }

        private static List<Dictionary<string, object>> Afb120(string[] records)
        {
            var statements = new List<Dictionary<string, object>>();
            Dictionary<string, object> current = null;
            Dictionary<string, object> lastEntry = null;
            decimal opening = 0, movements = 0;
            for (int i = 0; i < records.Length; i++)
            {
                int n = i + 1;
                string r = records[i];
                if (r.Length != 120)
                {
                    Log("Warning: record " + n + " has " + r.Length + " characters, 120 expected");
                    r = r.PadRight(120);
                }
                string code = r.Substring(0, 2);
                if (code != "01" && code != "04" && code != "05" && code != "07")
                    throw new FormatException("Record " + n + ": record code [" + code + "] is not a CFONB 120 statement record (01, 04, 05, 07)");
                string currency = r.Substring(16, 3);
                int decimals = r[19] >= '0' && r[19] <= '9' ? r[19] - '0' : throw new FormatException("Record " + n + ": number of decimals [" + r[19] + "] is not a digit");
                if (code == "01")
                {
                    if (current != null) throw new FormatException("Record " + n + ": new statement before the closing balance (07) of the previous one");
                    current = Statement("AFB120", n, statements.Count + 1);
                    current["BankId"] = r.Substring(2, 5);
                    current["BranchId"] = r.Substring(11, 5);
                    current["AccountId"] = r.Substring(21, 11);
                    current["AccountCurrency"] = currency;
                    DateTime date = AfbDate(r.Substring(34, 6), n);
                    opening = AfbAmount(r.Substring(90, 14), decimals, n);
                    movements = 0;
                    Balance(current, "OpeningBalance", opening, currency, date);
                    current["SourceStatementId"] = current["BankId"] + "-" + current["BranchId"] + "-" + current["AccountId"] + "-" + date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                    statements.Add(current);
                    lastEntry = null;
                    continue;
                }
                if (current == null) throw new FormatException("Record " + n + ": record " + code + " before any opening balance (01)");
                if (r.Substring(21, 11) != (string)current["AccountId"])
                    throw new FormatException("Record " + n + ": account [" + r.Substring(21, 11) + "] is not the statement's account [" + current["AccountId"] + "]");
                if (code == "04")
                {
                    decimal amount = AfbAmount(r.Substring(90, 14), decimals, n);
                    movements += amount;
                    var entries = (List<Dictionary<string, object>>)current["Entry"];
                    lastEntry = new Dictionary<string, object>
                    {
                        ["StatementEntryId"] = entries.Count + 1,
                        ["Amount"] = Math.Abs(amount),
                        ["Currency"] = currency,
                        ["CreditIndicator"] = amount >= 0,
                        ["ReversalIndicator"] = false,
                        ["BookingDateTime"] = Date(AfbDate(r.Substring(34, 6), n)),
                        ["ValueDateTime"] = Date(AfbDate(r.Substring(42, 6), n)),
                        ["BankTransactionCode"] = r.Substring(32, 2),
                        ["BankTransactionInternalCode"] = r.Substring(7, 4).Trim(),
                        ["AdditionalInformation"] = r.Substring(48, 31).Trim(),
                        ["AccountServicerReference"] = r.Substring(81, 7).Trim(),
                        ["Reference"] = r.Substring(104, 16).Trim()
                    };
                    entries.Add(lastEntry);
                }
                else if (code == "05")
                {
                    if (lastEntry == null) throw new FormatException("Record " + n + ": complement (05) without an entry (04)");
                    string info = r.Substring(48, 70).Trim();
                    string qualifier = r.Substring(45, 3).Trim();
                    lastEntry["AdditionalTransactionInformation"] = ((lastEntry.ContainsKey("AdditionalTransactionInformation") ? lastEntry["AdditionalTransactionInformation"] + " " : "")
                        + (qualifier.Length > 0 ? qualifier + ":" : "") + info).Trim();
                }
                else
                {
                    decimal closing = AfbAmount(r.Substring(90, 14), decimals, n);
                    Balance(current, "ClosingBalance", closing, currency, AfbDate(r.Substring(34, 6), n));
                    Close(current, opening, movements, closing);
                    current = null;
                }
            }
            if (current != null) Close(current, opening, movements, null);
            return statements;
        }

        #endregion

        #region MT940

        private static readonly Regex s_tag = new Regex("^:(\\d\\d[A-Z]?):(.*)$");
        private static readonly Regex s_balance = new Regex("^([CD])(\\d{6})([A-Z]{3})(\\d+,\\d*)$");
        private static readonly Regex s_line61 = new Regex("^(\\d{6})(\\d{4})?(R?[CD])([A-Z])?(\\d+,\\d*)([A-Z][A-Z0-9]{3})([^/]*)(//(.*))?$");

        private static decimal SwiftAmount(string field)
        {
            return decimal.Parse(field.Replace(',', '.').TrimEnd('.'), CultureInfo.InvariantCulture);
        }

        private static DateTime SwiftDate(string field, string tag)
        {
            DateTime date;
            if (!DateTime.TryParseExact(field, "yyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new FormatException("Tag :" + tag + ": date [" + field + "] is not YYMMDD");
            return date;
        }

        private static decimal SwiftBalance(Dictionary<string, object> s, string kind, string tag, string value)
        {
            Match m = s_balance.Match(value.Trim());
            if (!m.Success) throw new FormatException("Tag :" + tag + ": [" + value + "] is not a balance (D/C, YYMMDD, currency, amount)");
            decimal signed = SwiftAmount(m.Groups[4].Value) * (m.Groups[1].Value == "D" ? -1 : 1);
            Balance(s, kind, signed, m.Groups[3].Value, SwiftDate(m.Groups[2].Value, tag));
            return signed;
        }

        private static List<Dictionary<string, object>> Mt940(string[] lines)
        {
            // Tags with their values (continuation lines joined), the SWIFT envelope left out.
            var tags = new List<KeyValuePair<string, string>>();
            foreach (string raw in lines)
            {
                string line = raw.TrimEnd();
                int block = line.IndexOf("{4:");
                if (block >= 0) line = line.Substring(block + 3);
                if (line.StartsWith("{") || line.StartsWith("-}") || line == "-" || line.Length == 0) continue;
                Match m = s_tag.Match(line);
                if (m.Success) tags.Add(new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Value));
                else if (tags.Count > 0) tags[tags.Count - 1] = new KeyValuePair<string, string>(tags[tags.Count - 1].Key, tags[tags.Count - 1].Value + "\n" + line);
                else throw new FormatException("Line [" + line + "] is outside any MT940 tag");
            }

            var statements = new List<Dictionary<string, object>>();
            Dictionary<string, object> current = null;
            Dictionary<string, object> lastEntry = null;
            decimal opening = 0, movements = 0;
            decimal? closing = null;
            for (int i = 0; i < tags.Count; i++)
            {
                string tag = tags[i].Key, value = tags[i].Value;
                if (tag == "20")
                {
                    if (current != null) Close(current, opening, movements, closing);
                    current = Statement("MT940", i + 1, statements.Count + 1);
                    current["SourceStatementId"] = value.Trim();
                    statements.Add(current);
                    opening = movements = 0;
                    closing = null;
                    lastEntry = null;
                    continue;
                }
                if (current == null) throw new FormatException("Tag :" + tag + ": before the statement reference :20:");
                switch (tag)
                {
                    case "25":
                        string account = value.Trim();
                        int slash = account.IndexOf('/');
                        if (slash >= 0) { current["BICAccountId"] = account.Substring(0, slash); account = account.Substring(slash + 1); }
                        current["AccountId"] = account;
                        if (Regex.IsMatch(account, "^[A-Z]{2}\\d{2}[A-Z0-9]{10,30}$")) current["IBANAccountId"] = account;
                        break;
                    case "28":
                    case "28C":
                        current["ElectronicSequenceNumber"] = value.Trim();
                        break;
                    case "60F":
                    case "60M":
                        opening = SwiftBalance(current, "OpeningBalance", tag, value);
                        current["AccountCurrency"] = current["OpeningBalanceCurrency"];
                        break;
                    case "61":
                        string[] parts = value.Split('\n');
                        Match m = s_line61.Match(parts[0].Trim());
                        if (!m.Success) throw new FormatException("Tag :61: [" + parts[0] + "] is not a statement line");
                        DateTime valueDate = SwiftDate(m.Groups[1].Value, tag);
                        DateTime booking = valueDate;
                        if (m.Groups[2].Success)
                        {
                            booking = DateTime.ParseExact(valueDate.Year + m.Groups[2].Value, "yyyyMMdd", CultureInfo.InvariantCulture);
                            // An entry date in the other year of a value date near the turn of the year.
                            if ((booking - valueDate).TotalDays > 180) booking = booking.AddYears(-1);
                            else if ((valueDate - booking).TotalDays > 180) booking = booking.AddYears(1);
                        }
                        string mark = m.Groups[3].Value;
                        bool credit = mark.EndsWith("C");
                        decimal amount = SwiftAmount(m.Groups[5].Value);
                        movements += credit ? amount : -amount;
                        var entries = (List<Dictionary<string, object>>)current["Entry"];
                        lastEntry = new Dictionary<string, object>
                        {
                            ["StatementEntryId"] = entries.Count + 1,
                            ["Amount"] = amount,
                            ["Currency"] = current.ContainsKey("AccountCurrency") ? current["AccountCurrency"] : "",
                            ["CreditIndicator"] = credit,
                            ["ReversalIndicator"] = mark.StartsWith("R"),
                            ["BookingDateTime"] = Date(booking),
                            ["ValueDateTime"] = Date(valueDate),
                            ["BankTransactionCode"] = m.Groups[6].Value,
                            ["Reference"] = m.Groups[7].Value.Trim(),
                            ["AccountServicerReference"] = m.Groups[9].Success ? m.Groups[9].Value.Trim() : ""
                        };
                        if (parts.Length > 1) lastEntry["AdditionalTransactionInformation"] = string.Join(" ", parts.Skip(1)).Trim();
                        entries.Add(lastEntry);
                        break;
                    case "86":
                        if (lastEntry != null) lastEntry["AdditionalInformation"] = value.Replace("\n", " ").Trim();
                        break;
                    case "62F":
                    case "62M":
                        closing = SwiftBalance(current, "ClosingBalance", tag, value);
                        break;
                    case "64":
                        SwiftBalance(current, "ClosingAvailableBalance", tag, value);
                        break;
                    case "65":
                        SwiftBalance(current, "ForwardAvailableBalance", tag, value);
                        break;
                    default:
                        Log("Warning: tag :" + tag + ": is not read");
                        break;
                }
            }
            if (current != null) Close(current, opening, movements, closing);
            return statements;
        }

        #endregion
    }
}
