/*
 * Entity of a unit of measure identified by its code, with the articles, order lines and receipt
 * lines that use it.
 */
namespace SolviTec
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// Unit of measure, known by its code.
    /// </summary>
    public partial class JediniceMere
    {
        /// <summary>
        /// All three collections start empty, never null, so a new unit can be filled before it is
        /// saved.
        /// </summary>
        public JediniceMere()
        {
            this.Artikli = new ObservableCollection<Artikli>();
            this.PorudzbineRazmena = new ObservableCollection<PorudzbineRazmena>();
            this.PrijemiRazmena = new ObservableCollection<PrijemiRazmena>();
        }

        public short jmID { get; set; }
        /// <summary>
        /// The code in one language; JediniceMerePrevodi holds it per language.
        /// </summary>
        public string sifraJM { get; set; }

        public virtual ObservableCollection<Artikli> Artikli { get; set; }
        public virtual ObservableCollection<PorudzbineRazmena> PorudzbineRazmena { get; set; }
        public virtual ObservableCollection<PrijemiRazmena> PrijemiRazmena { get; set; }
    }
}
