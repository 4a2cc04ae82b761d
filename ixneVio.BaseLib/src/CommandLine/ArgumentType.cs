namespace CommandLine{
    [System.Flags]
    public enum ArgumentType{
        // REQUIRED means exactly once if it's not multiple       
        AtMostOnce		= 0x00,  // 0000 0000
        Required		= 0x01,  // 0000 0001
        Unique			= 0x02,	 // 0000 0010 - means at most once
        Multiple		= 0x04,  // 0000 0100
        /// <summary>
        /// Has the same value as Multiple, so the two names cannot be told apart at run time.
        /// </summary>
        LastOccurenceWins = 0x04, // This is the same as Multiple
        MultipleUnique	= 0x06   // 0000 0110 - this means "one or more but no dupliates"
    }
}
