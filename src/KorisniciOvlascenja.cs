namespace SolviTec
{
    /// <summary>
    /// Privilege granted to a user.
    /// </summary>
    public partial class KorisniciOvlascenja
    {
        public short uID { get; set; }
        public byte privID { get; set; }
    }
}
