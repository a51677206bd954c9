namespace SolviTec.Ulaganje
{
    /// <summary>
    /// Put-away state of a receipt, kept in its task-status column (StatusiZadataka): a receipt
    /// left at 0 is not yet suitable, activation makes it suitable, closing confirms it.
    /// </summary>
    public class StanjePrijema
    {
        public enum stanjePrijema : byte
        {
            NE_POGODAN = StatusiEnum.ESTATZAD.Nov,
            POGODAN = StatusiEnum.ESTATZAD.ZaObradu,
            ZAKLJUCEN = StatusiEnum.ESTATZAD.Potvrđen
        }
    }
}
