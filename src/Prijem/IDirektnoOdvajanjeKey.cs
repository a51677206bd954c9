/*
 * Defines a contract exposing one readable and writable integer property, doID.
 */
namespace SolviTec.Prijem
{
    public interface IDirektnoOdvajanjeKey
    {
        int doID { get; set; }
    }
}
