/*
 * Builds ε-NFAs from patterns of literals, parentheses, '|', and postfix '*' or '?'. The public
 * Parse marks as accepting the end state that the recursive Parse returns. Operator | joins two
 * machines under a fresh start, keeping each side's accepting states. GetDotRepresentation emits a
 * Graphviz graph of the reachable states.
 */
namespace MultiRegexSearcher;

public class FSM
{
    /// <summary>
    /// Symbol used to mark ε-moves, which consume no input.
    /// </summary>
    public const char Epsilon = '\0';
    public class State
    {
        public bool Accept;
        public List<(char Symbol, State To)> Transitions = new();
    }
    public State Start = new();
    /// <summary>
    /// Neither operand is copied: the result's start state points at both existing start states.
    /// </summary>
    public static FSM operator |(FSM left, FSM right)
    {
        var result = new FSM();
        result.Start.Transitions.Add((Epsilon, left.Start));
        result.Start.Transitions.Add((Epsilon, right.Start));
        return result;
    }
    public static FSM Parse(string pattern)
    {
        var fsm = new FSM();
        Parse(new StringReader(pattern), fsm.Start).Accept = true;
        return fsm;
    }
    // Reads the pattern after start up to a ')' or its end; returns the state where that part ends
    private static State Parse(StringReader reader, State start)
    {
        // current ends the branch being read; each '|' links it to end and restarts the next
        // branch from start.
        State end = new State(), current = start;
        for (int next; (next = reader.Read()) != -1 && next != ')';)
        {
            if (next == '|')
            {
                current.Transitions.Add((Epsilon, end));
                current = start;
                continue;
            }
            var atomStart = new State();
            current.Transitions.Add((Epsilon, atomStart));
            if (next == '(')
                current = Parse(reader, atomStart);
            else
                atomStart.Transitions.Add(((char)next, current = new State()));
            // '?' adds an ε-move that skips the atom; '*' also loops the atom's end back to
            // atomStart, so the atom can repeat.
            if (reader.Peek() is '*' or '?')
            {
                atomStart.Transitions.Add((Epsilon, current));
                if (reader.Read() == '*')
                    current.Transitions.Add((Epsilon, atomStart));
            }
        }
        current.Transitions.Add((Epsilon, end));
        return end;
    }
    public string GetDotRepresentation()
    {
        var states = new List<State> { Start };
        var text = "digraph {\n";
        // states grows while it is scanned, so each reachable state gets a number in the order it
        // is discovered.
        for (var i = 0; i < states.Count; i++)
        {
            if (states[i].Accept)
                text += String.Format("{0} [shape=doublecircle];\n", i);
            foreach (var (symbol, to) in states[i].Transitions)
            {
                if (!states.Contains(to))
                    states.Add(to);
                text += String.Format("{0} -> {1} [label=\"{2}\"];\n", i, states.IndexOf(to), symbol == Epsilon ? "&epsilon;" : symbol);
            }
        }
        return text + "}";
    }
}
