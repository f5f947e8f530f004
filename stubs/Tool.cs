// Stand-in for the Tool helper library, which can't be had here. MelodyNote.cs, MatchingChords.cs
// and TaggedChords.cs import this namespace and call none of its members, so it holds nothing.
namespace Tool { }
