/*
 * Turns an ε-NFA into a DFA by subset construction: each DFA state stands for the ε-closure of a
 * set of NFA states, found or made by GetState.
 */
namespace MultiRegexSearcher;

public static class NFAToDFA
{
    public static FSM ConvertNFAToDFA(FSM nfa)
    {
        var sets = new List<(HashSet<FSM.State> Set, FSM.State State)>();
        // Returns the DFA state of the ε-closure of the given NFA states, made when it is new
        FSM.State GetState(IEnumerable<FSM.State> states)
        {
            var set = new HashSet<FSM.State>(states);
            var pending = new Stack<FSM.State>(set);
            while (pending.Count > 0)
                foreach (var (symbol, to) in pending.Pop().Transitions)
                    if (symbol == FSM.Epsilon && set.Add(to))
                        pending.Push(to);
            // Find yields a default tuple with a null State when no equal set exists; the search
            // is linear over all sets.
            var found = sets.Find(entry => entry.Set.SetEquals(set)).State;
            if (found != null)
                return found;
            sets.Add((set, new FSM.State { Accept = set.Any(state => state.Accept) }));
            return sets[^1].State;
        }
        var dfa = new FSM { Start = GetState(new[] { nfa.Start }) };
        // sets grows during this loop, so it serves as the worklist; each symbol's targets become
        // one DFA move.
        for (var i = 0; i < sets.Count; i++)
            foreach (var group in sets[i].Set.SelectMany(state => state.Transitions).Where(move => move.Symbol != FSM.Epsilon).GroupBy(move => move.Symbol))
                sets[i].State.Transitions.Add((group.Key, GetState(group.Select(move => move.To))));
        return dfa;
    }
}
