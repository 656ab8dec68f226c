/*
 * Rewrites a piece of text through a long, fixed sequence of literal substitutions, then three
 * regular-expression substitutions, and returns the result. Every search text, replacement text,
 * pattern and regex replacement comes from Strings.StringTable by index, so the characters
 * affected cannot be seen here, and what the method does to a given input depends entirely on that
 * table. The literal calls form runs. One run of ninety-five calls is followed by two later runs
 * of ninety-five. A block of 127 calls is followed later by a second block of 127. Each later run
 * or block reuses the earlier one's replacement indexes with new search indexes, so many different
 * search texts converge on one shared set of outputs. Every call sees the output of the call
 * before it, so the order of calls is part of the behaviour.
 */
namespace TextProcessing
{
    internal partial class TextCleaner
    {
        /// <summary>
        /// Passes the single parameter e through every step and reassigns it after each call. The
        /// caller's own string is unchanged, because strings are immutable and e is passed by
        /// value. The method reads and writes no instance field. A null argument fails at the first
        /// Replace with a NullReferenceException. An empty argument stays empty through all 553
        /// literal calls and can change only in a regex pass whose pattern matches the empty
        /// string. Cost grows with text length times the number of passes: a 10,000-character input
        /// is scanned 553 times, about 5.5 million characters, before the three regex passes.
        /// </summary>
        public string CleanText(string e)
        {
            // Each string.Replace(string, string) call compares ordinally: case-sensitive,
            // culture-insensitive, matching exact code units. It scans from left to right,
            // replaces non-overlapping matches, and does not rescan text it has just inserted
            // within the same call. For example, replacing "aa" with "a" in "aaaa" gives "aa", not
            // "a". The same search and replacement index pair appears again inside the mirrored
            // block, so any occurrence formed by the calls in between is caught there.
            e = e.Replace(Strings.StringTable.Get(2338), Strings.StringTable.Get(2348));
            // New-value index 6928 also appears at matching positions in the original block and in
            // its mirror, each time with a different search index, so three distinct search texts
            // become the same output. Moving calls changes results whenever one call's output
            // contains or forms another call's search text. With "ab" to "x" run before "xc" to
            // "y", the input "abc" becomes "xc" and then "y". With the order swapped, it ends as
            // "xc".
            e = e.Replace(Strings.StringTable.Get(12954), Strings.StringTable.Get(6928));
            e = e.Replace(Strings.StringTable.Get(12970), Strings.StringTable.Get(7388));
            // New-value index 13000 recurs at the same relative position in the original block and
            // in its mirror. Each recurrence uses its own search index.
            e = e.Replace(Strings.StringTable.Get(12986), Strings.StringTable.Get(13000));
            // Index 6922 here and 748 on the next call come back as new values near the end of
            // both blocks, where they sit among other outputs this opening group also produces.
            // The opening six calls therefore share most of their outputs with those later blocks.
            e = e.Replace(Strings.StringTable.Get(13006), Strings.StringTable.Get(6922));
            e = e.Replace(Strings.StringTable.Get(13018), Strings.StringTable.Get(748));
            // Passing "" as the new value deletes every ordinal occurrence of the search text
            // instead of substituting it. Deletions with their own search indexes sit at the same
            // place just before each of the two later parallel runs. Each of the three
            // ninety-five-call runs is therefore preceded by a deletion.
            e = e.Replace(Strings.StringTable.Get(8182), "");
            // Opens the first ninety-five-call run. Its new-value indexes, from 13048 up to 15282,
            // are taken again, largely in the same order, by two later runs that use different
            // search indexes. Text this run produces can be transformed a second time by those
            // runs if it happens to contain one of their search texts.
            e = e.Replace(Strings.StringTable.Get(13030), Strings.StringTable.Get(13048));
            e = e.Replace(Strings.StringTable.Get(13054), Strings.StringTable.Get(13070));
            e = e.Replace(Strings.StringTable.Get(13076), Strings.StringTable.Get(13094));
            e = e.Replace(Strings.StringTable.Get(13100), Strings.StringTable.Get(13120));
            e = e.Replace(Strings.StringTable.Get(13126), Strings.StringTable.Get(13140));
            e = e.Replace(Strings.StringTable.Get(13146), Strings.StringTable.Get(13166));
            e = e.Replace(Strings.StringTable.Get(13172), Strings.StringTable.Get(13188));
            e = e.Replace(Strings.StringTable.Get(13194), Strings.StringTable.Get(13208));
            // Search index 8312 stands apart from the rising numbering of its neighbours. Its new
            // value, 13214, still appears at the same position in both later parallel runs, so
            // this call is one member of a family of three search texts that share that output.
            e = e.Replace(Strings.StringTable.Get(8312), Strings.StringTable.Get(13214));
            e = e.Replace(Strings.StringTable.Get(13220), Strings.StringTable.Get(13236));
            e = e.Replace(Strings.StringTable.Get(13242), Strings.StringTable.Get(13260));
            e = e.Replace(Strings.StringTable.Get(13266), Strings.StringTable.Get(13280));
            e = e.Replace(Strings.StringTable.Get(13286), Strings.StringTable.Get(13300));
            // Like the other out-of-sequence search indexes in this run, 8338 maps onto a value,
            // 13306, that both later parallel runs produce at the matching position from their own
            // search indexes.
            e = e.Replace(Strings.StringTable.Get(8338), Strings.StringTable.Get(13306));
            e = e.Replace(Strings.StringTable.Get(13312), Strings.StringTable.Get(13328));
            e = e.Replace(Strings.StringTable.Get(13334), Strings.StringTable.Get(13348));
            e = e.Replace(Strings.StringTable.Get(13354), Strings.StringTable.Get(13374));
            e = e.Replace(Strings.StringTable.Get(13380), Strings.StringTable.Get(13396));
            e = e.Replace(Strings.StringTable.Get(13402), Strings.StringTable.Get(13418));
            e = e.Replace(Strings.StringTable.Get(13424), Strings.StringTable.Get(13442));
            e = e.Replace(Strings.StringTable.Get(13448), Strings.StringTable.Get(13466));
            e = e.Replace(Strings.StringTable.Get(13472), Strings.StringTable.Get(13488));
            e = e.Replace(Strings.StringTable.Get(13494), Strings.StringTable.Get(13514));
            e = e.Replace(Strings.StringTable.Get(13520), Strings.StringTable.Get(13538));
            e = e.Replace(Strings.StringTable.Get(13544), Strings.StringTable.Get(13560));
            e = e.Replace(Strings.StringTable.Get(13566), Strings.StringTable.Get(13582));
            e = e.Replace(Strings.StringTable.Get(13588), Strings.StringTable.Get(13606));
            e = e.Replace(Strings.StringTable.Get(13612), Strings.StringTable.Get(13632));
            e = e.Replace(Strings.StringTable.Get(13638), Strings.StringTable.Get(13658));
            e = e.Replace(Strings.StringTable.Get(13664), Strings.StringTable.Get(13684));
            // Index 13710 is the last value this run shares position for position with the later
            // runs before their order departs from it.
            e = e.Replace(Strings.StringTable.Get(13690), Strings.StringTable.Get(13710));
            // New-value indexes 13734 here and 13760 on the next call are the two that the later
            // parallel runs do not take at this position. Those runs move them further down, after
            // their 14324 and 15086 mappings. If search texts from different families overlap in
            // the input, that difference in position can change which substitution applies first.
            e = e.Replace(Strings.StringTable.Get(13716), Strings.StringTable.Get(13734));
            e = e.Replace(Strings.StringTable.Get(13740), Strings.StringTable.Get(13760));
            e = e.Replace(Strings.StringTable.Get(13766), Strings.StringTable.Get(13786));
            e = e.Replace(Strings.StringTable.Get(13792), Strings.StringTable.Get(13812));
            // New-value index 13836 is also the search index of one of the three deletions just
            // before the regex passes. If the table returns the same text for the same index,
            // whatever this call inserts is removed again there, along with any original
            // occurrences. The same applies to the matching call in each of the two later parallel
            // runs.
            e = e.Replace(Strings.StringTable.Get(13818), Strings.StringTable.Get(13836));
            e = e.Replace(Strings.StringTable.Get(13842), Strings.StringTable.Get(13862));
            e = e.Replace(Strings.StringTable.Get(13868), Strings.StringTable.Get(13884));
            e = e.Replace(Strings.StringTable.Get(13890), Strings.StringTable.Get(13908));
            e = e.Replace(Strings.StringTable.Get(13914), Strings.StringTable.Get(13932));
            e = e.Replace(Strings.StringTable.Get(13938), Strings.StringTable.Get(13958));
            e = e.Replace(Strings.StringTable.Get(13964), Strings.StringTable.Get(13984));
            e = e.Replace(Strings.StringTable.Get(13990), Strings.StringTable.Get(14010));
            e = e.Replace(Strings.StringTable.Get(14016), Strings.StringTable.Get(14034));
            e = e.Replace(Strings.StringTable.Get(14040), Strings.StringTable.Get(14056));
            e = e.Replace(Strings.StringTable.Get(14062), Strings.StringTable.Get(14082));
            e = e.Replace(Strings.StringTable.Get(14088), Strings.StringTable.Get(14108));
            // From here the run continues pairing search and value indexes in rising order. Each
            // value reappears at the same relative place in both later runs, so a change to one of
            // these pairs usually has a counterpart in two other places.
            e = e.Replace(Strings.StringTable.Get(14114), Strings.StringTable.Get(14132));
            e = e.Replace(Strings.StringTable.Get(14138), Strings.StringTable.Get(14154));
            e = e.Replace(Strings.StringTable.Get(14160), Strings.StringTable.Get(14174));
            e = e.Replace(Strings.StringTable.Get(14180), Strings.StringTable.Get(14200));
            e = e.Replace(Strings.StringTable.Get(14206), Strings.StringTable.Get(14226));
            e = e.Replace(Strings.StringTable.Get(14232), Strings.StringTable.Get(14252));
            e = e.Replace(Strings.StringTable.Get(14258), Strings.StringTable.Get(14276));
            e = e.Replace(Strings.StringTable.Get(14282), Strings.StringTable.Get(14302));
            e = e.Replace(Strings.StringTable.Get(14308), Strings.StringTable.Get(14324));
            e = e.Replace(Strings.StringTable.Get(14330), Strings.StringTable.Get(14350));
            e = e.Replace(Strings.StringTable.Get(14356), Strings.StringTable.Get(14376));
            e = e.Replace(Strings.StringTable.Get(14382), Strings.StringTable.Get(14402));
            e = e.Replace(Strings.StringTable.Get(14408), Strings.StringTable.Get(14426));
            e = e.Replace(Strings.StringTable.Get(14432), Strings.StringTable.Get(14448));
            e = e.Replace(Strings.StringTable.Get(14454), Strings.StringTable.Get(14474));
            e = e.Replace(Strings.StringTable.Get(14480), Strings.StringTable.Get(14498));
            e = e.Replace(Strings.StringTable.Get(14504), Strings.StringTable.Get(14522));
            e = e.Replace(Strings.StringTable.Get(14528), Strings.StringTable.Get(14548));
            // This value index is also produced by the matching call in both later runs. Changing
            // the search text here alters only the first family of the three.
            e = e.Replace(Strings.StringTable.Get(14554), Strings.StringTable.Get(14574));
            e = e.Replace(Strings.StringTable.Get(14580), Strings.StringTable.Get(14598));
            e = e.Replace(Strings.StringTable.Get(14604), Strings.StringTable.Get(14624));
            e = e.Replace(Strings.StringTable.Get(14630), Strings.StringTable.Get(14646));
            e = e.Replace(Strings.StringTable.Get(14652), Strings.StringTable.Get(14670));
            e = e.Replace(Strings.StringTable.Get(14676), Strings.StringTable.Get(14694));
            e = e.Replace(Strings.StringTable.Get(14700), Strings.StringTable.Get(14720));
            e = e.Replace(Strings.StringTable.Get(14726), Strings.StringTable.Get(14746));
            e = e.Replace(Strings.StringTable.Get(14752), Strings.StringTable.Get(14772));
            e = e.Replace(Strings.StringTable.Get(14778), Strings.StringTable.Get(14796));
            e = e.Replace(Strings.StringTable.Get(14802), Strings.StringTable.Get(14818));
            e = e.Replace(Strings.StringTable.Get(14824), Strings.StringTable.Get(14844));
            e = e.Replace(Strings.StringTable.Get(14850), Strings.StringTable.Get(14870));
            e = e.Replace(Strings.StringTable.Get(14876), Strings.StringTable.Get(14894));
            e = e.Replace(Strings.StringTable.Get(14900), Strings.StringTable.Get(14916));
            e = e.Replace(Strings.StringTable.Get(14922), Strings.StringTable.Get(14936));
            e = e.Replace(Strings.StringTable.Get(14942), Strings.StringTable.Get(14962));
            e = e.Replace(Strings.StringTable.Get(14968), Strings.StringTable.Get(14988));
            e = e.Replace(Strings.StringTable.Get(14994), Strings.StringTable.Get(15014));
            e = e.Replace(Strings.StringTable.Get(15020), Strings.StringTable.Get(15038));
            e = e.Replace(Strings.StringTable.Get(15044), Strings.StringTable.Get(15064));
            e = e.Replace(Strings.StringTable.Get(15070), Strings.StringTable.Get(15086));
            e = e.Replace(Strings.StringTable.Get(15092), Strings.StringTable.Get(15112));
            e = e.Replace(Strings.StringTable.Get(15118), Strings.StringTable.Get(15138));
            e = e.Replace(Strings.StringTable.Get(15144), Strings.StringTable.Get(15164));
            e = e.Replace(Strings.StringTable.Get(15170), Strings.StringTable.Get(15188));
            e = e.Replace(Strings.StringTable.Get(15194), Strings.StringTable.Get(15210));
            e = e.Replace(Strings.StringTable.Get(15216), Strings.StringTable.Get(15236));
            e = e.Replace(Strings.StringTable.Get(15242), Strings.StringTable.Get(15260));
            // Index 15282 closes the ninety-five-call run. Both later parallel runs end on the
            // same value, so the three runs finish identically.
            e = e.Replace(Strings.StringTable.Get(15266), Strings.StringTable.Get(15282));
            // Maps one more search index onto 7056. A fourth search index converges on 7056
            // through a matching call at the seam of the second run and one more in each block.
            // This call sits at the boundary between the first run and the original block.
            e = e.Replace(Strings.StringTable.Get(15288), Strings.StringTable.Get(7056));
            // Opens the original 127-call block. Its new-value indexes are repeated call for call
            // by the mirrored block, which follows the second parallel run, except at the
            // divergent positions noted below. Only the search indexes change between the two
            // blocks.
            e = e.Replace(Strings.StringTable.Get(15298), Strings.StringTable.Get(15308));
            // Reuses 6928, which the opening group already produces. The mirrored block repeats it
            // at the matching position, so a text that matched the opening call can be met again
            // here only if intervening calls recreated the search text.
            e = e.Replace(Strings.StringTable.Get(15314), Strings.StringTable.Get(6928));
            e = e.Replace(Strings.StringTable.Get(15324), Strings.StringTable.Get(15334));
            // Index 766 is a low value the mirrored block also produces at this position. Like 754
            // and 760 below, it links this block to the mirror rather than to the first run.
            e = e.Replace(Strings.StringTable.Get(15340), Strings.StringTable.Get(766));
            // One of the positions where the blocks differ. At the matching place, the mirrored
            // block produces 2348 rather than 15360, so the two blocks do not send every search
            // family to identical outputs.
            e = e.Replace(Strings.StringTable.Get(15350), Strings.StringTable.Get(15360));
            e = e.Replace(Strings.StringTable.Get(15366), Strings.StringTable.Get(13000));
            e = e.Replace(Strings.StringTable.Get(15376), Strings.StringTable.Get(7388));
            // Indexes 754 and 760 are produced here and at the same two positions in the mirrored
            // block. They are the only new values in this stretch that fall below the block's own
            // numbering.
            e = e.Replace(Strings.StringTable.Get(15386), Strings.StringTable.Get(754));
            e = e.Replace(Strings.StringTable.Get(15396), Strings.StringTable.Get(760));
            e = e.Replace(Strings.StringTable.Get(15406), Strings.StringTable.Get(6946));
            e = e.Replace(Strings.StringTable.Get(15416), Strings.StringTable.Get(15426));
            e = e.Replace(Strings.StringTable.Get(15432), Strings.StringTable.Get(6634));
            e = e.Replace(Strings.StringTable.Get(15442), Strings.StringTable.Get(8618));
            // Search index 15452 maps to 2582. The mirrored block reaches the same 2582 from
            // search index 2572, a low index outside its rising sequence.
            e = e.Replace(Strings.StringTable.Get(15452), Strings.StringTable.Get(2582));
            e = e.Replace(Strings.StringTable.Get(15462), Strings.StringTable.Get(1878));
            // From here the block pairs each search index with a value index ten above it. That
            // spacing continues through most of the remaining calls, and the mirror keeps the same
            // values with new search indexes.
            e = e.Replace(Strings.StringTable.Get(15472), Strings.StringTable.Get(15482));
            e = e.Replace(Strings.StringTable.Get(15488), Strings.StringTable.Get(15498));
            e = e.Replace(Strings.StringTable.Get(15504), Strings.StringTable.Get(15514));
            e = e.Replace(Strings.StringTable.Get(15520), Strings.StringTable.Get(15530));
            e = e.Replace(Strings.StringTable.Get(15536), Strings.StringTable.Get(15546));
            e = e.Replace(Strings.StringTable.Get(15552), Strings.StringTable.Get(15562));
            e = e.Replace(Strings.StringTable.Get(15568), Strings.StringTable.Get(15578));
            e = e.Replace(Strings.StringTable.Get(15584), Strings.StringTable.Get(15594));
            e = e.Replace(Strings.StringTable.Get(15600), Strings.StringTable.Get(15610));
            e = e.Replace(Strings.StringTable.Get(15616), Strings.StringTable.Get(15626));
            // The six calls from here produce 6916, 2112, 6922, 2348, 748 and 6940. Four of these
            // the opening group also produces. The same six outputs reappear in the mirrored
            // block, where the 2348 position reuses the exact search index of the method's first
            // call.
            e = e.Replace(Strings.StringTable.Get(15632), Strings.StringTable.Get(6916));
            e = e.Replace(Strings.StringTable.Get(15642), Strings.StringTable.Get(2112));
            e = e.Replace(Strings.StringTable.Get(15652), Strings.StringTable.Get(6922));
            e = e.Replace(Strings.StringTable.Get(15662), Strings.StringTable.Get(2348));
            e = e.Replace(Strings.StringTable.Get(15672), Strings.StringTable.Get(748));
            // Search index 15682 maps to 6940. In the mirrored block the same value is reached
            // from the low search index 2648.
            e = e.Replace(Strings.StringTable.Get(15682), Strings.StringTable.Get(6940));
            e = e.Replace(Strings.StringTable.Get(15692), Strings.StringTable.Get(15702));
            e = e.Replace(Strings.StringTable.Get(15708), Strings.StringTable.Get(15718));
            e = e.Replace(Strings.StringTable.Get(15724), Strings.StringTable.Get(15734));
            e = e.Replace(Strings.StringTable.Get(15740), Strings.StringTable.Get(15750));
            e = e.Replace(Strings.StringTable.Get(15756), Strings.StringTable.Get(15766));
            e = e.Replace(Strings.StringTable.Get(15772), Strings.StringTable.Get(15782));
            e = e.Replace(Strings.StringTable.Get(15788), Strings.StringTable.Get(15798));
            e = e.Replace(Strings.StringTable.Get(15804), Strings.StringTable.Get(15814));
            // This stretch keeps the ten-apart pairing. Each value recurs at the same position in
            // the mirror, so a change to one value here changes the output of two search texts.
            e = e.Replace(Strings.StringTable.Get(15820), Strings.StringTable.Get(15830));
            e = e.Replace(Strings.StringTable.Get(15836), Strings.StringTable.Get(15846));
            e = e.Replace(Strings.StringTable.Get(15852), Strings.StringTable.Get(15862));
            e = e.Replace(Strings.StringTable.Get(15868), Strings.StringTable.Get(15878));
            e = e.Replace(Strings.StringTable.Get(15884), Strings.StringTable.Get(15894));
            e = e.Replace(Strings.StringTable.Get(15900), Strings.StringTable.Get(15910));
            e = e.Replace(Strings.StringTable.Get(15916), Strings.StringTable.Get(15926));
            e = e.Replace(Strings.StringTable.Get(15932), Strings.StringTable.Get(15942));
            e = e.Replace(Strings.StringTable.Get(15948), Strings.StringTable.Get(15958));
            e = e.Replace(Strings.StringTable.Get(15964), Strings.StringTable.Get(15974));
            e = e.Replace(Strings.StringTable.Get(15980), Strings.StringTable.Get(15990));
            e = e.Replace(Strings.StringTable.Get(15996), Strings.StringTable.Get(16006));
            e = e.Replace(Strings.StringTable.Get(16012), Strings.StringTable.Get(16022));
            e = e.Replace(Strings.StringTable.Get(16028), Strings.StringTable.Get(16038));
            e = e.Replace(Strings.StringTable.Get(16044), Strings.StringTable.Get(16054));
            e = e.Replace(Strings.StringTable.Get(16060), Strings.StringTable.Get(16070));
            // Index 1866 is one of the few low values in this block. The mirrored block produces
            // it at the matching position from its own search index.
            e = e.Replace(Strings.StringTable.Get(16076), Strings.StringTable.Get(1866));
            e = e.Replace(Strings.StringTable.Get(16086), Strings.StringTable.Get(16096));
            e = e.Replace(Strings.StringTable.Get(16102), Strings.StringTable.Get(16112));
            e = e.Replace(Strings.StringTable.Get(16118), Strings.StringTable.Get(16128));
            // The original block's only mapping onto 7056. Counting the end of the first run, the
            // seam before the mirrored block and the matching call in that block, four search
            // indexes converge on this one output.
            e = e.Replace(Strings.StringTable.Get(16134), Strings.StringTable.Get(7056));
            e = e.Replace(Strings.StringTable.Get(16144), Strings.StringTable.Get(16154));
            e = e.Replace(Strings.StringTable.Get(16160), Strings.StringTable.Get(16170));
            e = e.Replace(Strings.StringTable.Get(16176), Strings.StringTable.Get(16186));
            // 16202 is produced twice in this block, here and again from a later search index. The
            // mirrored block does the same, so four search texts end as one output.
            e = e.Replace(Strings.StringTable.Get(16192), Strings.StringTable.Get(16202));
            e = e.Replace(Strings.StringTable.Get(16208), Strings.StringTable.Get(16218));
            e = e.Replace(Strings.StringTable.Get(16224), Strings.StringTable.Get(16234));
            e = e.Replace(Strings.StringTable.Get(16240), Strings.StringTable.Get(16250));
            e = e.Replace(Strings.StringTable.Get(16256), Strings.StringTable.Get(16266));
            e = e.Replace(Strings.StringTable.Get(16272), Strings.StringTable.Get(16282));
            e = e.Replace(Strings.StringTable.Get(16288), Strings.StringTable.Get(16298));
            e = e.Replace(Strings.StringTable.Get(16304), Strings.StringTable.Get(16314));
            e = e.Replace(Strings.StringTable.Get(16320), Strings.StringTable.Get(16330));
            e = e.Replace(Strings.StringTable.Get(16336), Strings.StringTable.Get(16346));
            e = e.Replace(Strings.StringTable.Get(16352), Strings.StringTable.Get(16362));
            e = e.Replace(Strings.StringTable.Get(16368), Strings.StringTable.Get(16378));
            e = e.Replace(Strings.StringTable.Get(16384), Strings.StringTable.Get(16394));
            e = e.Replace(Strings.StringTable.Get(16400), Strings.StringTable.Get(16410));
            e = e.Replace(Strings.StringTable.Get(16416), Strings.StringTable.Get(16426));
            e = e.Replace(Strings.StringTable.Get(16432), Strings.StringTable.Get(16442));
            // The ten-apart pairing continues unchanged. The value produced here has a single
            // counterpart at the same position in the mirror.
            e = e.Replace(Strings.StringTable.Get(16448), Strings.StringTable.Get(16458));
            e = e.Replace(Strings.StringTable.Get(16464), Strings.StringTable.Get(16474));
            e = e.Replace(Strings.StringTable.Get(16480), Strings.StringTable.Get(16490));
            e = e.Replace(Strings.StringTable.Get(16496), Strings.StringTable.Get(16506));
            e = e.Replace(Strings.StringTable.Get(16512), Strings.StringTable.Get(16522));
            e = e.Replace(Strings.StringTable.Get(16528), Strings.StringTable.Get(16538));
            e = e.Replace(Strings.StringTable.Get(16544), Strings.StringTable.Get(16554));
            e = e.Replace(Strings.StringTable.Get(16560), Strings.StringTable.Get(16570));
            e = e.Replace(Strings.StringTable.Get(16576), Strings.StringTable.Get(16586));
            e = e.Replace(Strings.StringTable.Get(16592), Strings.StringTable.Get(16602));
            e = e.Replace(Strings.StringTable.Get(16608), Strings.StringTable.Get(16618));
            e = e.Replace(Strings.StringTable.Get(16624), Strings.StringTable.Get(16634));
            // Index 6934 is another low value shared with the mirror at the same position, reached
            // there from search index 19038.
            e = e.Replace(Strings.StringTable.Get(16640), Strings.StringTable.Get(6934));
            e = e.Replace(Strings.StringTable.Get(16650), Strings.StringTable.Get(16660));
            e = e.Replace(Strings.StringTable.Get(16666), Strings.StringTable.Get(16676));
            // A deletion within the block. Its mirrored counterpart sits at the same position, so
            // both blocks remove text at matching points rather than substituting it.
            e = e.Replace(Strings.StringTable.Get(16682), "");
            // The second mapping onto 16202 in this block. The matching search text is replaced
            // only if it survives every earlier call, including the first 16202 mapping, which
            // could have consumed overlapping characters.
            e = e.Replace(Strings.StringTable.Get(16692), Strings.StringTable.Get(16202));
            e = e.Replace(Strings.StringTable.Get(16702), Strings.StringTable.Get(16712));
            e = e.Replace(Strings.StringTable.Get(16718), Strings.StringTable.Get(16728));
            e = e.Replace(Strings.StringTable.Get(16734), Strings.StringTable.Get(16744));
            e = e.Replace(Strings.StringTable.Get(16750), Strings.StringTable.Get(16760));
            e = e.Replace(Strings.StringTable.Get(16766), Strings.StringTable.Get(16776));
            e = e.Replace(Strings.StringTable.Get(16782), Strings.StringTable.Get(16792));
            e = e.Replace(Strings.StringTable.Get(16798), Strings.StringTable.Get(16808));
            e = e.Replace(Strings.StringTable.Get(16814), Strings.StringTable.Get(16824));
            e = e.Replace(Strings.StringTable.Get(16830), Strings.StringTable.Get(16840));
            e = e.Replace(Strings.StringTable.Get(16846), Strings.StringTable.Get(16856));
            e = e.Replace(Strings.StringTable.Get(16862), Strings.StringTable.Get(16872));
            e = e.Replace(Strings.StringTable.Get(16878), Strings.StringTable.Get(16888));
            e = e.Replace(Strings.StringTable.Get(16894), Strings.StringTable.Get(16904));
            // The value here and in the rest of the block is produced again by the mirror at the
            // same position. The two blocks stay aligned call for call to their last entry.
            e = e.Replace(Strings.StringTable.Get(16910), Strings.StringTable.Get(16920));
            e = e.Replace(Strings.StringTable.Get(16926), Strings.StringTable.Get(16936));
            e = e.Replace(Strings.StringTable.Get(16942), Strings.StringTable.Get(16952));
            e = e.Replace(Strings.StringTable.Get(16958), Strings.StringTable.Get(16968));
            e = e.Replace(Strings.StringTable.Get(16974), Strings.StringTable.Get(16984));
            e = e.Replace(Strings.StringTable.Get(16990), Strings.StringTable.Get(17000));
            e = e.Replace(Strings.StringTable.Get(17006), Strings.StringTable.Get(17016));
            e = e.Replace(Strings.StringTable.Get(17022), Strings.StringTable.Get(17032));
            e = e.Replace(Strings.StringTable.Get(17038), Strings.StringTable.Get(17048));
            e = e.Replace(Strings.StringTable.Get(17054), Strings.StringTable.Get(17064));
            e = e.Replace(Strings.StringTable.Get(17070), Strings.StringTable.Get(17080));
            e = e.Replace(Strings.StringTable.Get(17086), Strings.StringTable.Get(17096));
            e = e.Replace(Strings.StringTable.Get(17102), Strings.StringTable.Get(17112));
            e = e.Replace(Strings.StringTable.Get(17118), Strings.StringTable.Get(17128));
            e = e.Replace(Strings.StringTable.Get(17134), Strings.StringTable.Get(17144));
            e = e.Replace(Strings.StringTable.Get(17150), Strings.StringTable.Get(17160));
            e = e.Replace(Strings.StringTable.Get(17166), Strings.StringTable.Get(17176));
            // Ends the original block. The deletion that follows opens the second parallel run.
            e = e.Replace(Strings.StringTable.Get(17182), Strings.StringTable.Get(17192));
            // Deletes a third search text before the second parallel run, in the same place
            // relative to that run as the opening deletion is to the first run.
            e = e.Replace(Strings.StringTable.Get(17198), "");
            // Opens the second ninety-five-call run. Its search indexes rise in steps of ten from
            // 17208 to 18148, and its values are the first run's replacement indexes. Because the
            // first run and the original block have already executed, text they produced that
            // matches one of these search texts is transformed again here.
            e = e.Replace(Strings.StringTable.Get(17208), Strings.StringTable.Get(13048));
            e = e.Replace(Strings.StringTable.Get(17218), Strings.StringTable.Get(13070));
            e = e.Replace(Strings.StringTable.Get(17228), Strings.StringTable.Get(13094));
            e = e.Replace(Strings.StringTable.Get(17238), Strings.StringTable.Get(13120));
            e = e.Replace(Strings.StringTable.Get(17248), Strings.StringTable.Get(13140));
            e = e.Replace(Strings.StringTable.Get(17258), Strings.StringTable.Get(13166));
            e = e.Replace(Strings.StringTable.Get(17268), Strings.StringTable.Get(13188));
            e = e.Replace(Strings.StringTable.Get(17278), Strings.StringTable.Get(13208));
            e = e.Replace(Strings.StringTable.Get(17288), Strings.StringTable.Get(13214));
            e = e.Replace(Strings.StringTable.Get(17298), Strings.StringTable.Get(13236));
            e = e.Replace(Strings.StringTable.Get(17308), Strings.StringTable.Get(13260));
            e = e.Replace(Strings.StringTable.Get(17318), Strings.StringTable.Get(13280));
            e = e.Replace(Strings.StringTable.Get(17328), Strings.StringTable.Get(13300));
            e = e.Replace(Strings.StringTable.Get(17338), Strings.StringTable.Get(13306));
            e = e.Replace(Strings.StringTable.Get(17348), Strings.StringTable.Get(13328));
            e = e.Replace(Strings.StringTable.Get(17358), Strings.StringTable.Get(13348));
            // Still shadowing the first run's value order one for one. Only the search texts
            // differ, so this run sends a second family of inputs onto the same outputs.
            e = e.Replace(Strings.StringTable.Get(17368), Strings.StringTable.Get(13374));
            e = e.Replace(Strings.StringTable.Get(17378), Strings.StringTable.Get(13396));
            e = e.Replace(Strings.StringTable.Get(17388), Strings.StringTable.Get(13418));
            e = e.Replace(Strings.StringTable.Get(17398), Strings.StringTable.Get(13442));
            e = e.Replace(Strings.StringTable.Get(17408), Strings.StringTable.Get(13466));
            e = e.Replace(Strings.StringTable.Get(17418), Strings.StringTable.Get(13488));
            e = e.Replace(Strings.StringTable.Get(17428), Strings.StringTable.Get(13514));
            e = e.Replace(Strings.StringTable.Get(17438), Strings.StringTable.Get(13538));
            e = e.Replace(Strings.StringTable.Get(17448), Strings.StringTable.Get(13560));
            e = e.Replace(Strings.StringTable.Get(17458), Strings.StringTable.Get(13582));
            e = e.Replace(Strings.StringTable.Get(17468), Strings.StringTable.Get(13606));
            e = e.Replace(Strings.StringTable.Get(17478), Strings.StringTable.Get(13632));
            e = e.Replace(Strings.StringTable.Get(17488), Strings.StringTable.Get(13658));
            e = e.Replace(Strings.StringTable.Get(17498), Strings.StringTable.Get(13684));
            // After 13710 this run goes straight on to 13786 and leaves 13734 and 13760 for later
            // positions, unlike the first run. The third parallel run follows this same order.
            e = e.Replace(Strings.StringTable.Get(17508), Strings.StringTable.Get(13710));
            e = e.Replace(Strings.StringTable.Get(17518), Strings.StringTable.Get(13786));
            e = e.Replace(Strings.StringTable.Get(17528), Strings.StringTable.Get(13812));
            e = e.Replace(Strings.StringTable.Get(17538), Strings.StringTable.Get(13836));
            e = e.Replace(Strings.StringTable.Get(17548), Strings.StringTable.Get(13862));
            e = e.Replace(Strings.StringTable.Get(17558), Strings.StringTable.Get(13884));
            e = e.Replace(Strings.StringTable.Get(17568), Strings.StringTable.Get(13908));
            e = e.Replace(Strings.StringTable.Get(17578), Strings.StringTable.Get(13932));
            e = e.Replace(Strings.StringTable.Get(17588), Strings.StringTable.Get(13958));
            e = e.Replace(Strings.StringTable.Get(17598), Strings.StringTable.Get(13984));
            e = e.Replace(Strings.StringTable.Get(17608), Strings.StringTable.Get(14010));
            // Values keep to the first run's order here. The third run will map yet another search
            // family onto each of them at the same position.
            e = e.Replace(Strings.StringTable.Get(17618), Strings.StringTable.Get(14034));
            e = e.Replace(Strings.StringTable.Get(17628), Strings.StringTable.Get(14056));
            e = e.Replace(Strings.StringTable.Get(17638), Strings.StringTable.Get(14082));
            e = e.Replace(Strings.StringTable.Get(17648), Strings.StringTable.Get(14108));
            e = e.Replace(Strings.StringTable.Get(17658), Strings.StringTable.Get(14132));
            e = e.Replace(Strings.StringTable.Get(17668), Strings.StringTable.Get(14154));
            e = e.Replace(Strings.StringTable.Get(17678), Strings.StringTable.Get(14174));
            e = e.Replace(Strings.StringTable.Get(17688), Strings.StringTable.Get(14200));
            e = e.Replace(Strings.StringTable.Get(17698), Strings.StringTable.Get(14226));
            e = e.Replace(Strings.StringTable.Get(17708), Strings.StringTable.Get(14252));
            e = e.Replace(Strings.StringTable.Get(17718), Strings.StringTable.Get(14276));
            e = e.Replace(Strings.StringTable.Get(17728), Strings.StringTable.Get(14302));
            e = e.Replace(Strings.StringTable.Get(17738), Strings.StringTable.Get(14324));
            // The deferred 13734 output is produced here, after the 14324 mapping, one of the two
            // places where this run's order departs from the first run's.
            e = e.Replace(Strings.StringTable.Get(17748), Strings.StringTable.Get(13734));
            e = e.Replace(Strings.StringTable.Get(17758), Strings.StringTable.Get(14350));
            e = e.Replace(Strings.StringTable.Get(17768), Strings.StringTable.Get(14376));
            e = e.Replace(Strings.StringTable.Get(17778), Strings.StringTable.Get(14402));
            e = e.Replace(Strings.StringTable.Get(17788), Strings.StringTable.Get(14426));
            e = e.Replace(Strings.StringTable.Get(17798), Strings.StringTable.Get(14448));
            e = e.Replace(Strings.StringTable.Get(17808), Strings.StringTable.Get(14474));
            e = e.Replace(Strings.StringTable.Get(17818), Strings.StringTable.Get(14498));
            e = e.Replace(Strings.StringTable.Get(17828), Strings.StringTable.Get(14522));
            e = e.Replace(Strings.StringTable.Get(17838), Strings.StringTable.Get(14548));
            e = e.Replace(Strings.StringTable.Get(17848), Strings.StringTable.Get(14574));
            e = e.Replace(Strings.StringTable.Get(17858), Strings.StringTable.Get(14598));
            e = e.Replace(Strings.StringTable.Get(17868), Strings.StringTable.Get(14624));
            e = e.Replace(Strings.StringTable.Get(17878), Strings.StringTable.Get(14646));
            e = e.Replace(Strings.StringTable.Get(17888), Strings.StringTable.Get(14670));
            e = e.Replace(Strings.StringTable.Get(17898), Strings.StringTable.Get(14694));
            e = e.Replace(Strings.StringTable.Get(17908), Strings.StringTable.Get(14720));
            // Matches the first run's value at the corresponding position. The third run produces
            // the same value at the same position from its own search index.
            e = e.Replace(Strings.StringTable.Get(17918), Strings.StringTable.Get(14746));
            e = e.Replace(Strings.StringTable.Get(17928), Strings.StringTable.Get(14772));
            e = e.Replace(Strings.StringTable.Get(17938), Strings.StringTable.Get(14796));
            e = e.Replace(Strings.StringTable.Get(17948), Strings.StringTable.Get(14818));
            e = e.Replace(Strings.StringTable.Get(17958), Strings.StringTable.Get(14844));
            e = e.Replace(Strings.StringTable.Get(17968), Strings.StringTable.Get(14870));
            e = e.Replace(Strings.StringTable.Get(17978), Strings.StringTable.Get(14894));
            e = e.Replace(Strings.StringTable.Get(17988), Strings.StringTable.Get(14916));
            e = e.Replace(Strings.StringTable.Get(17998), Strings.StringTable.Get(14936));
            e = e.Replace(Strings.StringTable.Get(18008), Strings.StringTable.Get(14962));
            e = e.Replace(Strings.StringTable.Get(18018), Strings.StringTable.Get(14988));
            e = e.Replace(Strings.StringTable.Get(18028), Strings.StringTable.Get(15014));
            e = e.Replace(Strings.StringTable.Get(18038), Strings.StringTable.Get(15038));
            e = e.Replace(Strings.StringTable.Get(18048), Strings.StringTable.Get(15064));
            e = e.Replace(Strings.StringTable.Get(18058), Strings.StringTable.Get(15086));
            // The other deferred output, 13760, is produced here after the 15086 mapping. The
            // third run places it at the matching point.
            e = e.Replace(Strings.StringTable.Get(18068), Strings.StringTable.Get(13760));
            e = e.Replace(Strings.StringTable.Get(18078), Strings.StringTable.Get(15112));
            e = e.Replace(Strings.StringTable.Get(18088), Strings.StringTable.Get(15138));
            e = e.Replace(Strings.StringTable.Get(18098), Strings.StringTable.Get(15164));
            e = e.Replace(Strings.StringTable.Get(18108), Strings.StringTable.Get(15188));
            e = e.Replace(Strings.StringTable.Get(18118), Strings.StringTable.Get(15210));
            e = e.Replace(Strings.StringTable.Get(18128), Strings.StringTable.Get(15236));
            e = e.Replace(Strings.StringTable.Get(18138), Strings.StringTable.Get(15260));
            // Closes the second run on 15282, the same final value as the first and third runs.
            e = e.Replace(Strings.StringTable.Get(18148), Strings.StringTable.Get(15282));
            // Maps another search index onto 7056 at the seam before the mirrored block, in the
            // same position the first run's final mapping takes before the original block.
            e = e.Replace(Strings.StringTable.Get(18158), Strings.StringTable.Get(7056));
            // Opens the mirrored 127-call block. Each call here produces the same new-value index
            // as the call at the same position in the original block, except at the divergent
            // positions noted. Only the search indexes differ.
            e = e.Replace(Strings.StringTable.Get(18168), Strings.StringTable.Get(15308));
            e = e.Replace(Strings.StringTable.Get(18178), Strings.StringTable.Get(6928));
            e = e.Replace(Strings.StringTable.Get(18188), Strings.StringTable.Get(15334));
            e = e.Replace(Strings.StringTable.Get(18198), Strings.StringTable.Get(766));
            // The divergent position. Where the original block produces 15360, this call produces
            // 2348, the same output as the method's first call and as the repeated pair later in
            // this block.
            e = e.Replace(Strings.StringTable.Get(18208), Strings.StringTable.Get(2348));
            e = e.Replace(Strings.StringTable.Get(18218), Strings.StringTable.Get(13000));
            e = e.Replace(Strings.StringTable.Get(18228), Strings.StringTable.Get(7388));
            e = e.Replace(Strings.StringTable.Get(18238), Strings.StringTable.Get(754));
            e = e.Replace(Strings.StringTable.Get(18248), Strings.StringTable.Get(760));
            e = e.Replace(Strings.StringTable.Get(18258), Strings.StringTable.Get(6946));
            e = e.Replace(Strings.StringTable.Get(18268), Strings.StringTable.Get(15426));
            e = e.Replace(Strings.StringTable.Get(18278), Strings.StringTable.Get(6634));
            e = e.Replace(Strings.StringTable.Get(18288), Strings.StringTable.Get(8618));
            // Search index 2572 maps to 2582. The original block reaches the same output from
            // search index 15452.
            e = e.Replace(Strings.StringTable.Get(2572), Strings.StringTable.Get(2582));
            e = e.Replace(Strings.StringTable.Get(18298), Strings.StringTable.Get(1878));
            e = e.Replace(Strings.StringTable.Get(18308), Strings.StringTable.Get(15482));
            e = e.Replace(Strings.StringTable.Get(18318), Strings.StringTable.Get(15498));
            e = e.Replace(Strings.StringTable.Get(18328), Strings.StringTable.Get(15514));
            e = e.Replace(Strings.StringTable.Get(18338), Strings.StringTable.Get(15530));
            e = e.Replace(Strings.StringTable.Get(18348), Strings.StringTable.Get(15546));
            e = e.Replace(Strings.StringTable.Get(18358), Strings.StringTable.Get(15562));
            e = e.Replace(Strings.StringTable.Get(18368), Strings.StringTable.Get(15578));
            e = e.Replace(Strings.StringTable.Get(18378), Strings.StringTable.Get(15594));
            e = e.Replace(Strings.StringTable.Get(18388), Strings.StringTable.Get(15610));
            e = e.Replace(Strings.StringTable.Get(18398), Strings.StringTable.Get(15626));
            e = e.Replace(Strings.StringTable.Get(18408), Strings.StringTable.Get(6916));
            e = e.Replace(Strings.StringTable.Get(18418), Strings.StringTable.Get(2112));
            e = e.Replace(Strings.StringTable.Get(18428), Strings.StringTable.Get(6922));
            // Repeats the method's first call exactly. It changes only occurrences present at this
            // point: ones the first call left, such as matches formed when its own inserted text
            // joins neighbouring characters, or ones created by the calls in between.
            e = e.Replace(Strings.StringTable.Get(2338), Strings.StringTable.Get(2348));
            e = e.Replace(Strings.StringTable.Get(18438), Strings.StringTable.Get(748));
            // The low search index 2648 leads to 6940, the value the original block reaches at
            // this position from search index 15682.
            e = e.Replace(Strings.StringTable.Get(2648), Strings.StringTable.Get(6940));
            e = e.Replace(Strings.StringTable.Get(18448), Strings.StringTable.Get(15702));
            e = e.Replace(Strings.StringTable.Get(18458), Strings.StringTable.Get(15718));
            e = e.Replace(Strings.StringTable.Get(18468), Strings.StringTable.Get(15734));
            e = e.Replace(Strings.StringTable.Get(18478), Strings.StringTable.Get(15750));
            e = e.Replace(Strings.StringTable.Get(18488), Strings.StringTable.Get(15766));
            e = e.Replace(Strings.StringTable.Get(18498), Strings.StringTable.Get(15782));
            e = e.Replace(Strings.StringTable.Get(18508), Strings.StringTable.Get(15798));
            e = e.Replace(Strings.StringTable.Get(18518), Strings.StringTable.Get(15814));
            e = e.Replace(Strings.StringTable.Get(18528), Strings.StringTable.Get(15830));
            e = e.Replace(Strings.StringTable.Get(18538), Strings.StringTable.Get(15846));
            e = e.Replace(Strings.StringTable.Get(18548), Strings.StringTable.Get(15862));
            e = e.Replace(Strings.StringTable.Get(18558), Strings.StringTable.Get(15878));
            e = e.Replace(Strings.StringTable.Get(18568), Strings.StringTable.Get(15894));
            e = e.Replace(Strings.StringTable.Get(18578), Strings.StringTable.Get(15910));
            // Stays aligned with the original block's value at this position. The ten-apart
            // spacing between search and value indexes does not hold here, because the values are
            // borrowed from the original block.
            e = e.Replace(Strings.StringTable.Get(18588), Strings.StringTable.Get(15926));
            e = e.Replace(Strings.StringTable.Get(18598), Strings.StringTable.Get(15942));
            e = e.Replace(Strings.StringTable.Get(18608), Strings.StringTable.Get(15958));
            e = e.Replace(Strings.StringTable.Get(18618), Strings.StringTable.Get(15974));
            e = e.Replace(Strings.StringTable.Get(18628), Strings.StringTable.Get(15990));
            e = e.Replace(Strings.StringTable.Get(18638), Strings.StringTable.Get(16006));
            e = e.Replace(Strings.StringTable.Get(18648), Strings.StringTable.Get(16022));
            e = e.Replace(Strings.StringTable.Get(18658), Strings.StringTable.Get(16038));
            e = e.Replace(Strings.StringTable.Get(18668), Strings.StringTable.Get(16054));
            e = e.Replace(Strings.StringTable.Get(18678), Strings.StringTable.Get(16070));
            // Produces 1866 at the same position as the original block, from a different search
            // index.
            e = e.Replace(Strings.StringTable.Get(18688), Strings.StringTable.Get(1866));
            e = e.Replace(Strings.StringTable.Get(18698), Strings.StringTable.Get(16096));
            e = e.Replace(Strings.StringTable.Get(18708), Strings.StringTable.Get(16112));
            e = e.Replace(Strings.StringTable.Get(18718), Strings.StringTable.Get(16128));
            // The fourth and last mapping onto 7056 in the method. It sits at the same position
            // within this block as the original block's one 7056 mapping.
            e = e.Replace(Strings.StringTable.Get(18728), Strings.StringTable.Get(7056));
            e = e.Replace(Strings.StringTable.Get(18738), Strings.StringTable.Get(16154));
            e = e.Replace(Strings.StringTable.Get(18748), Strings.StringTable.Get(16170));
            // The low search index 2638 takes the place of a rising one at this position, while
            // the value 16186 matches the original block.
            e = e.Replace(Strings.StringTable.Get(2638), Strings.StringTable.Get(16186));
            // First of the two 16202 mappings in this block, matching the original block's pair
            // position for position.
            e = e.Replace(Strings.StringTable.Get(18758), Strings.StringTable.Get(16202));
            e = e.Replace(Strings.StringTable.Get(18768), Strings.StringTable.Get(16218));
            e = e.Replace(Strings.StringTable.Get(18778), Strings.StringTable.Get(16234));
            e = e.Replace(Strings.StringTable.Get(18788), Strings.StringTable.Get(16250));
            e = e.Replace(Strings.StringTable.Get(18798), Strings.StringTable.Get(16266));
            e = e.Replace(Strings.StringTable.Get(18808), Strings.StringTable.Get(16282));
            e = e.Replace(Strings.StringTable.Get(18818), Strings.StringTable.Get(16298));
            e = e.Replace(Strings.StringTable.Get(18828), Strings.StringTable.Get(16314));
            e = e.Replace(Strings.StringTable.Get(18838), Strings.StringTable.Get(16330));
            e = e.Replace(Strings.StringTable.Get(18848), Strings.StringTable.Get(16346));
            e = e.Replace(Strings.StringTable.Get(18858), Strings.StringTable.Get(16362));
            e = e.Replace(Strings.StringTable.Get(18868), Strings.StringTable.Get(16378));
            e = e.Replace(Strings.StringTable.Get(18878), Strings.StringTable.Get(16394));
            e = e.Replace(Strings.StringTable.Get(18888), Strings.StringTable.Get(16410));
            e = e.Replace(Strings.StringTable.Get(18898), Strings.StringTable.Get(16426));
            e = e.Replace(Strings.StringTable.Get(18908), Strings.StringTable.Get(16442));
            e = e.Replace(Strings.StringTable.Get(18918), Strings.StringTable.Get(16458));
            // Still a call-for-call echo of the original block's values. Any change here without
            // the matching change there makes the two families diverge.
            e = e.Replace(Strings.StringTable.Get(18928), Strings.StringTable.Get(16474));
            e = e.Replace(Strings.StringTable.Get(18938), Strings.StringTable.Get(16490));
            e = e.Replace(Strings.StringTable.Get(18948), Strings.StringTable.Get(16506));
            e = e.Replace(Strings.StringTable.Get(18958), Strings.StringTable.Get(16522));
            e = e.Replace(Strings.StringTable.Get(18968), Strings.StringTable.Get(16538));
            e = e.Replace(Strings.StringTable.Get(18978), Strings.StringTable.Get(16554));
            e = e.Replace(Strings.StringTable.Get(18988), Strings.StringTable.Get(16570));
            e = e.Replace(Strings.StringTable.Get(18998), Strings.StringTable.Get(16586));
            e = e.Replace(Strings.StringTable.Get(19008), Strings.StringTable.Get(16602));
            e = e.Replace(Strings.StringTable.Get(19018), Strings.StringTable.Get(16618));
            e = e.Replace(Strings.StringTable.Get(19028), Strings.StringTable.Get(16634));
            e = e.Replace(Strings.StringTable.Get(19038), Strings.StringTable.Get(6934));
            e = e.Replace(Strings.StringTable.Get(19048), Strings.StringTable.Get(16660));
            e = e.Replace(Strings.StringTable.Get(19058), Strings.StringTable.Get(16676));
            // The deletion matching the original block's deletion at the same position.
            e = e.Replace(Strings.StringTable.Get(19068), "");
            // Second 16202 mapping in this block. It acts only on matches that survive the first
            // one and the calls after it.
            e = e.Replace(Strings.StringTable.Get(19078), Strings.StringTable.Get(16202));
            e = e.Replace(Strings.StringTable.Get(19088), Strings.StringTable.Get(16712));
            e = e.Replace(Strings.StringTable.Get(19098), Strings.StringTable.Get(16728));
            e = e.Replace(Strings.StringTable.Get(19108), Strings.StringTable.Get(16744));
            e = e.Replace(Strings.StringTable.Get(19118), Strings.StringTable.Get(16760));
            e = e.Replace(Strings.StringTable.Get(19128), Strings.StringTable.Get(16776));
            e = e.Replace(Strings.StringTable.Get(19138), Strings.StringTable.Get(16792));
            e = e.Replace(Strings.StringTable.Get(19148), Strings.StringTable.Get(16808));
            e = e.Replace(Strings.StringTable.Get(19158), Strings.StringTable.Get(16824));
            e = e.Replace(Strings.StringTable.Get(19168), Strings.StringTable.Get(16840));
            e = e.Replace(Strings.StringTable.Get(19178), Strings.StringTable.Get(16856));
            e = e.Replace(Strings.StringTable.Get(19188), Strings.StringTable.Get(16872));
            e = e.Replace(Strings.StringTable.Get(19198), Strings.StringTable.Get(16888));
            e = e.Replace(Strings.StringTable.Get(19208), Strings.StringTable.Get(16904));
            e = e.Replace(Strings.StringTable.Get(19218), Strings.StringTable.Get(16920));
            e = e.Replace(Strings.StringTable.Get(19228), Strings.StringTable.Get(16936));
            e = e.Replace(Strings.StringTable.Get(19238), Strings.StringTable.Get(16952));
            e = e.Replace(Strings.StringTable.Get(19248), Strings.StringTable.Get(16968));
            e = e.Replace(Strings.StringTable.Get(19258), Strings.StringTable.Get(16984));
            e = e.Replace(Strings.StringTable.Get(19268), Strings.StringTable.Get(17000));
            // The mirrored block continues pairing new search indexes with the original block's
            // values through to its end.
            e = e.Replace(Strings.StringTable.Get(19278), Strings.StringTable.Get(17016));
            e = e.Replace(Strings.StringTable.Get(19288), Strings.StringTable.Get(17032));
            e = e.Replace(Strings.StringTable.Get(19298), Strings.StringTable.Get(17048));
            e = e.Replace(Strings.StringTable.Get(19308), Strings.StringTable.Get(17064));
            e = e.Replace(Strings.StringTable.Get(19318), Strings.StringTable.Get(17080));
            e = e.Replace(Strings.StringTable.Get(19328), Strings.StringTable.Get(17096));
            e = e.Replace(Strings.StringTable.Get(19338), Strings.StringTable.Get(17112));
            e = e.Replace(Strings.StringTable.Get(19348), Strings.StringTable.Get(17128));
            e = e.Replace(Strings.StringTable.Get(19358), Strings.StringTable.Get(17144));
            e = e.Replace(Strings.StringTable.Get(19368), Strings.StringTable.Get(17160));
            e = e.Replace(Strings.StringTable.Get(19378), Strings.StringTable.Get(17176));
            // Ends the mirrored block. The deletion that follows opens the third parallel run.
            e = e.Replace(Strings.StringTable.Get(19388), Strings.StringTable.Get(17192));
            // Deletes one more search text, the third deletion placed immediately before a
            // ninety-five-call run.
            e = e.Replace(Strings.StringTable.Get(2532), "");
            // Opens the third run, search indexes 19398 to 20318, mapped onto the same values in
            // the same order as the second run. By now all earlier runs and both blocks have
            // executed, so this run sees their combined output.
            e = e.Replace(Strings.StringTable.Get(19398), Strings.StringTable.Get(13048));
            e = e.Replace(Strings.StringTable.Get(19408), Strings.StringTable.Get(13070));
            e = e.Replace(Strings.StringTable.Get(19418), Strings.StringTable.Get(13094));
            e = e.Replace(Strings.StringTable.Get(19428), Strings.StringTable.Get(13120));
            e = e.Replace(Strings.StringTable.Get(19438), Strings.StringTable.Get(13140));
            e = e.Replace(Strings.StringTable.Get(19448), Strings.StringTable.Get(13166));
            e = e.Replace(Strings.StringTable.Get(19458), Strings.StringTable.Get(13188));
            e = e.Replace(Strings.StringTable.Get(19468), Strings.StringTable.Get(13208));
            e = e.Replace(Strings.StringTable.Get(19478), Strings.StringTable.Get(13214));
            e = e.Replace(Strings.StringTable.Get(19488), Strings.StringTable.Get(13236));
            e = e.Replace(Strings.StringTable.Get(19498), Strings.StringTable.Get(13260));
            e = e.Replace(Strings.StringTable.Get(19508), Strings.StringTable.Get(13280));
            e = e.Replace(Strings.StringTable.Get(19518), Strings.StringTable.Get(13300));
            e = e.Replace(Strings.StringTable.Get(19528), Strings.StringTable.Get(13306));
            e = e.Replace(Strings.StringTable.Get(19538), Strings.StringTable.Get(13328));
            e = e.Replace(Strings.StringTable.Get(19548), Strings.StringTable.Get(13348));
            e = e.Replace(Strings.StringTable.Get(19558), Strings.StringTable.Get(13374));
            e = e.Replace(Strings.StringTable.Get(19568), Strings.StringTable.Get(13396));
            e = e.Replace(Strings.StringTable.Get(19578), Strings.StringTable.Get(13418));
            e = e.Replace(Strings.StringTable.Get(19588), Strings.StringTable.Get(13442));
            e = e.Replace(Strings.StringTable.Get(19598), Strings.StringTable.Get(13466));
            e = e.Replace(Strings.StringTable.Get(19608), Strings.StringTable.Get(13488));
            e = e.Replace(Strings.StringTable.Get(19618), Strings.StringTable.Get(13514));
            e = e.Replace(Strings.StringTable.Get(19628), Strings.StringTable.Get(13538));
            e = e.Replace(Strings.StringTable.Get(19638), Strings.StringTable.Get(13560));
            e = e.Replace(Strings.StringTable.Get(19648), Strings.StringTable.Get(13582));
            e = e.Replace(Strings.StringTable.Get(19658), Strings.StringTable.Get(13606));
            e = e.Replace(Strings.StringTable.Get(19668), Strings.StringTable.Get(13632));
            e = e.Replace(Strings.StringTable.Get(19678), Strings.StringTable.Get(13658));
            e = e.Replace(Strings.StringTable.Get(19688), Strings.StringTable.Get(13684));
            // Like the second run, this run goes from 13710 straight to 13786 and places 13734 and
            // 13760 later.
            e = e.Replace(Strings.StringTable.Get(19698), Strings.StringTable.Get(13710));
            e = e.Replace(Strings.StringTable.Get(19708), Strings.StringTable.Get(13786));
            e = e.Replace(Strings.StringTable.Get(19718), Strings.StringTable.Get(13812));
            // The low search index 2588 maps onto 13836, a value the first deletion before the
            // regex passes removes. If the table returns the same text for the same index, the net
            // effect of this call plus that deletion is to remove this search text.
            e = e.Replace(Strings.StringTable.Get(2588), Strings.StringTable.Get(13836));
            e = e.Replace(Strings.StringTable.Get(19728), Strings.StringTable.Get(13862));
            e = e.Replace(Strings.StringTable.Get(19738), Strings.StringTable.Get(13884));
            e = e.Replace(Strings.StringTable.Get(19748), Strings.StringTable.Get(13908));
            e = e.Replace(Strings.StringTable.Get(19758), Strings.StringTable.Get(13932));
            e = e.Replace(Strings.StringTable.Get(19768), Strings.StringTable.Get(13958));
            e = e.Replace(Strings.StringTable.Get(19778), Strings.StringTable.Get(13984));
            e = e.Replace(Strings.StringTable.Get(19788), Strings.StringTable.Get(14010));
            e = e.Replace(Strings.StringTable.Get(19798), Strings.StringTable.Get(14034));
            e = e.Replace(Strings.StringTable.Get(19808), Strings.StringTable.Get(14056));
            e = e.Replace(Strings.StringTable.Get(19818), Strings.StringTable.Get(14082));
            e = e.Replace(Strings.StringTable.Get(19828), Strings.StringTable.Get(14108));
            e = e.Replace(Strings.StringTable.Get(19838), Strings.StringTable.Get(14132));
            e = e.Replace(Strings.StringTable.Get(19848), Strings.StringTable.Get(14154));
            e = e.Replace(Strings.StringTable.Get(19858), Strings.StringTable.Get(14174));
            e = e.Replace(Strings.StringTable.Get(19868), Strings.StringTable.Get(14200));
            e = e.Replace(Strings.StringTable.Get(19878), Strings.StringTable.Get(14226));
            e = e.Replace(Strings.StringTable.Get(19888), Strings.StringTable.Get(14252));
            e = e.Replace(Strings.StringTable.Get(19898), Strings.StringTable.Get(14276));
            e = e.Replace(Strings.StringTable.Get(19908), Strings.StringTable.Get(14302));
            e = e.Replace(Strings.StringTable.Get(19918), Strings.StringTable.Get(14324));
            // The deferred 13734 output, at the same place as in the second run.
            e = e.Replace(Strings.StringTable.Get(19928), Strings.StringTable.Get(13734));
            e = e.Replace(Strings.StringTable.Get(19938), Strings.StringTable.Get(14350));
            e = e.Replace(Strings.StringTable.Get(19948), Strings.StringTable.Get(14376));
            e = e.Replace(Strings.StringTable.Get(19958), Strings.StringTable.Get(14402));
            e = e.Replace(Strings.StringTable.Get(19968), Strings.StringTable.Get(14426));
            e = e.Replace(Strings.StringTable.Get(19978), Strings.StringTable.Get(14448));
            e = e.Replace(Strings.StringTable.Get(19988), Strings.StringTable.Get(14474));
            e = e.Replace(Strings.StringTable.Get(19998), Strings.StringTable.Get(14498));
            e = e.Replace(Strings.StringTable.Get(20008), Strings.StringTable.Get(14522));
            e = e.Replace(Strings.StringTable.Get(20018), Strings.StringTable.Get(14548));
            e = e.Replace(Strings.StringTable.Get(20028), Strings.StringTable.Get(14574));
            // The low search index 2598 takes the place of a rising one here, mapping onto 14598
            // like the other two runs at this position.
            e = e.Replace(Strings.StringTable.Get(2598), Strings.StringTable.Get(14598));
            e = e.Replace(Strings.StringTable.Get(20038), Strings.StringTable.Get(14624));
            e = e.Replace(Strings.StringTable.Get(20048), Strings.StringTable.Get(14646));
            e = e.Replace(Strings.StringTable.Get(20058), Strings.StringTable.Get(14670));
            e = e.Replace(Strings.StringTable.Get(20068), Strings.StringTable.Get(14694));
            e = e.Replace(Strings.StringTable.Get(20078), Strings.StringTable.Get(14720));
            e = e.Replace(Strings.StringTable.Get(20088), Strings.StringTable.Get(14746));
            e = e.Replace(Strings.StringTable.Get(20098), Strings.StringTable.Get(14772));
            e = e.Replace(Strings.StringTable.Get(20108), Strings.StringTable.Get(14796));
            e = e.Replace(Strings.StringTable.Get(20118), Strings.StringTable.Get(14818));
            e = e.Replace(Strings.StringTable.Get(20128), Strings.StringTable.Get(14844));
            e = e.Replace(Strings.StringTable.Get(20138), Strings.StringTable.Get(14870));
            e = e.Replace(Strings.StringTable.Get(20148), Strings.StringTable.Get(14894));
            e = e.Replace(Strings.StringTable.Get(20158), Strings.StringTable.Get(14916));
            e = e.Replace(Strings.StringTable.Get(20168), Strings.StringTable.Get(14936));
            e = e.Replace(Strings.StringTable.Get(20178), Strings.StringTable.Get(14962));
            e = e.Replace(Strings.StringTable.Get(20188), Strings.StringTable.Get(14988));
            e = e.Replace(Strings.StringTable.Get(20198), Strings.StringTable.Get(15014));
            e = e.Replace(Strings.StringTable.Get(20208), Strings.StringTable.Get(15038));
            e = e.Replace(Strings.StringTable.Get(20218), Strings.StringTable.Get(15064));
            e = e.Replace(Strings.StringTable.Get(20228), Strings.StringTable.Get(15086));
            // The deferred 13760 output, again matching the second run's placement.
            e = e.Replace(Strings.StringTable.Get(20238), Strings.StringTable.Get(13760));
            e = e.Replace(Strings.StringTable.Get(20248), Strings.StringTable.Get(15112));
            e = e.Replace(Strings.StringTable.Get(20258), Strings.StringTable.Get(15138));
            e = e.Replace(Strings.StringTable.Get(20268), Strings.StringTable.Get(15164));
            e = e.Replace(Strings.StringTable.Get(20278), Strings.StringTable.Get(15188));
            e = e.Replace(Strings.StringTable.Get(20288), Strings.StringTable.Get(15210));
            e = e.Replace(Strings.StringTable.Get(20298), Strings.StringTable.Get(15236));
            e = e.Replace(Strings.StringTable.Get(20308), Strings.StringTable.Get(15260));
            // Closes the third run on 15282. No further mapping onto 7056 follows, so this is the
            // one run without that trailing call.
            e = e.Replace(Strings.StringTable.Get(20318), Strings.StringTable.Get(15282));
            // Removes every occurrence of the text at index 13836. That index is also the new
            // value of one call in each ninety-five-call run, so this deletion runs last to clear
            // that output along with any original occurrences.
            e = e.Replace(Strings.StringTable.Get(13836), "");
            // Another plain deletion. It runs after every substitution, so it also removes
            // occurrences the earlier calls created.
            e = e.Replace(Strings.StringTable.Get(2668), "");
            // The last literal deletion before the regex passes. The regexes see text from which
            // all three of these search texts are gone, except where the deletions themselves
            // joined neighbouring characters into a new occurrence.
            e = e.Replace(Strings.StringTable.Get(2368), "");
            // Regex.Replace treats the table text as a pattern, not a literal. An invalid pattern
            // throws ArgumentException when this line runs. IgnoreCase matches letters regardless
            // of case. Singleline lets "." also match newline characters, so a pattern can span
            // lines. The replacement text may use substitutions such as $1 to copy captured
            // groups. The static method caches parsed patterns, so repeated calls avoid
            // re-parsing.
            e = System.Text.RegularExpressions.Regex.Replace(e, Strings.StringTable.Get(20328), Strings.StringTable.Get(20354), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            // Runs on the output of the previous regex with the same options. A pattern here can
            // match text the previous replacement inserted, so the three regex passes have the
            // same order dependence as the literal calls.
            e = System.Text.RegularExpressions.Regex.Replace(e, Strings.StringTable.Get(20368), Strings.StringTable.Get(20394), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            // The final transformation. Anything it inserts is returned as is and is not seen by
            // any earlier rule.
            e = System.Text.RegularExpressions.Regex.Replace(e, Strings.StringTable.Get(20408), Strings.StringTable.Get(20434), System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            // Returns the last reassigned value of e. If no rule matched, the returned text equals
            // the input.
            return e;
        }
    }
}
