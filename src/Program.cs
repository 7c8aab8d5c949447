/*
 * Combines six regular expressions into one automaton by OR-ing their parsed forms, converts it to
 * a DFA, and renders both to JPG images with Graphviz. Each automaton's DOT text is piped to a
 * separate dot process through standard input, so dot must be findable on the PATH.
 */
using MultiRegexSearcher;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace RegexTester
{
    class Program
    {
        static void Main(string[] args)
        {
            var multiRegex = GetOredRegexes();
            var initialFSM = multiRegex.GetDotRepresentation() + "\n";
            var dfa = NFAToDFA.ConvertNFAToDFA(multiRegex);
            DrawWithGraphviz(multiRegex, "NFA");
            DrawWithGraphviz(dfa, "DFA");
        }
        private static void DrawWithGraphviz(FSM FSA, string fileName)
        {
            // Output lands in the working directory as fileName.jpg, giving NFA.jpg and DFA.jpg.
            var argument = String.Format("-Tjpg -o {0}.jpg", fileName);
            var startInfo = new ProcessStartInfo()
            {
                Arguments = argument,
                FileName = "dot",
                UseShellExecute = false,
                RedirectStandardInput = true
            };
            using (var process = Process.Start(startInfo))
            {
                var processWriter = process.StandardInput;
                var strToWrite = FSA.GetDotRepresentation() + "\n";
                processWriter.Write(strToWrite);
                // Closing stdin signals end of input; without it dot keeps reading and WaitForExit
                // would block.
                processWriter.Close();
                process.WaitForExit();
            }
        }
        private static FSM GetOredRegexes()
        {
            var regexList = new List<Regex>();
            regexList.Add(new Regex("ab*(cd|g)?"));
            regexList.Add(new Regex("ab(bas|u)"));
            regexList.Add(new Regex("abc(de)*"));
            regexList.Add(new Regex("ab(cd|de)h*"));
            regexList.Add(new Regex("a(cd)?g"));
            regexList.Add(new Regex("a*b"));
            var oredNFA = new FSM();
            // ToString yields each pattern's source text, which FSM.Parse turns into an automaton
            // that |= merges into the accumulated one.
            regexList.ForEach((regex) => oredNFA |= FSM.Parse(regex.ToString()));
            return oredNFA;
        }

    }

}
