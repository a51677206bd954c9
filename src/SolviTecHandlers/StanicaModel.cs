using System;

namespace SolviTec.SolviTecHandlers.detaljiNaPopisu
{
    /// <summary>
    /// A workstation as the station lists show it, made from a Stanice row; it holds no context.
    /// </summary>
    public class StanicaModel
    {
        public short stnID { get; set; }
        public Nullable<System.Guid> IDSTN { get; set; }
        public string computerName { get; set; }

        public static explicit operator StanicaModel(Stanice stanica)
        {
            return new StanicaModel
            {
                stnID = stanica.stnID,
                IDSTN = stanica.IDSTN,
                computerName = stanica.computerName
            };
        }
    }
}
