namespace SolviTec
{
    /// <summary>
    /// Privilege a user logs in with.
    /// </summary>
    public partial class KorisniciPrivilegije
    {
        public byte privID { get; set; }
    }
}
