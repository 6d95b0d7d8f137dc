/*
 * Turns command-line arguments of the form /name or /name:value into a Hashtable keyed by
 * lower-cased name. Quotes are trimmed from both ends first, and any argument not then starting
 * with a slash is printed and skipped.
 */
using System;
using System.Collections;

namespace Jalrono.Util {
    public class CommandLine {
        private CommandLine() {
        }

        public static Hashtable Parse(string[] args) {
            Hashtable arguments = new Hashtable();
            if (args != null && args.Length > 0) {
                foreach (string s in args) {
                    // Remove any quotes from either end
                    string tmp = s.TrimEnd(new[] {'"'});
                    string arg = tmp.TrimStart(new[] {'"'});
                    if (arg.Length > 0 && '/' == arg[0]) {
                        int iSep = arg.IndexOf(":");
                        int iEnd = arg.Length;
                        string argname, argvalue;
                        if (-1 != iSep) {
                            // The length works out to iSep - 1, the text between the slash and the
                            // first colon; e.g. "/Out:a:b" gives name "Out" and value "a:b".
                            argname = arg.Substring(1, (iEnd - 1) - (iEnd - iSep));
                            argvalue = arg.Substring(iSep + 1, iEnd - iSep - 1);
                        }
                        else {
                            argname = arg.Substring(1, iEnd - 1);
                            argvalue = String.Empty;
                        }

                        // A repeated name overwrites the earlier value; the value keeps its case.
                        arguments[argname.ToLower()] = argvalue; // ALL argument names (option names) are saved in lower case
                    }
                    else {
                        System.Console.WriteLine("Invalid parameter - " + s);
                    }
                }
            }
            return arguments;
        }
    }
}
