/*
 * Checks the DFA built from the union of three patterns against an anchored .NET Regex of the same
 * alternatives on sample inputs, and returns the failure count as the exit code.
 */
#:project ../src/RegexTester.csproj
using MultiRegexSearcher;
using System.Text.RegularExpressions;

var patterns = new[] { "ab*(cd|g)?", "abc(de)*", "a*b" };
var nfa = new FSM();
foreach (var pattern in patterns)
    nfa |= FSM.Parse(pattern);
var dfa = NFAToDFA.ConvertNFAToDFA(nfa);
var regex = new Regex("^(" + String.Join("|", patterns) + ")$");
var inputs = new[] { "", "a", "abbbg", "abcdede", "aaab", "b", "abd", "abcdg", "ba" };
var failed = inputs.Count(input =>
{
    var state = dfa.Start;
    foreach (var symbol in input)
        state = state?.Transitions.Find(move => move.Symbol == symbol).To;
    return (state?.Accept ?? false) != regex.IsMatch(input);
});
Console.WriteLine(String.Format("{0} passed, {1} failed", inputs.Length - failed, failed));
return failed;
