namespace RC
{
    /// <summary>
    /// One line of a dialog sequence: who says it and the rc_string of its text.
    /// </summary>
    public class Dialog
    {
        public string Speaker { get; private set; }

        public rc_string Line { get; private set; }

        public Dialog(string speaker, rc_string line)
        {
            Speaker = speaker;
            Line = line;
        }

        public override string ToString()
        {
            return Speaker + ": " + Line;
        }
    }
}
