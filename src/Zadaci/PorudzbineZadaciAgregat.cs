/*
 * Holds per-order values gathered from warehouse tasks (status range, version range, line, pick
 * and mass totals, group) and derives a readable status text from the status range.
 */
namespace SolviTec.Zadaci
{
    using System;
    using SolviTec.Porudzbine;

    /// <summary>
    /// Pomoćna klasa svojstava porudžbine i zadatka za magacinske aktivnosti.
    /// </summary>
    public class PorudzbineZadaciAgregat
    {
        public PorudzbineSignalling porudzbina { get; set; }
        
        public byte? maxStatus { get; set; }
        public byte? minStatus { get; set; }
        public byte[] minZversion { get; set; }
        public byte[] maxZversion { get; set; }
        public int? linija { get; set; }
        public decimal? pikova { get; set; }
        public decimal? ukMasa { get; set; }

        public bool imaZadataka { get; set; }
        public bool imaNedodeljenih { get; set; }
        public int? pgrupaID { get; set; }
        public string grupa { get; set; }

        public string status
        {
             get
            {
                // A missing minStatus means no task status yet, so the text is the Nov member
                // name, whatever maxStatus holds.
                if (!minStatus.HasValue)
                {
                    return StatusiEnum.ESTATZAD.Nov.ToString();
                }
                // Otherwise the text is the ESTATZAD name of maxStatus; a null maxStatus throws on
                // .Value and the catch returns "GREŠKA".
                try
                {
                    return Enum.GetName(typeof(StatusiEnum.ESTATZAD), maxStatus.Value);
                }
                catch (Exception)
                {

                    return "GREŠKA";
                }
                
            }
        }
    }
}
