namespace SolviTec
{
    /// <summary>
    /// Language code.
    /// </summary>
    public partial class KodoviJezika
    {
        public short kodJID { get; set; }
        public string kodJezika { get; set; }
    }
}
