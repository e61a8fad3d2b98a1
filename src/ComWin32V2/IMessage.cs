/*
 * Message sink that takes a label, a label with an icon, or an int percentage.
 */
namespace ComWin32V2
{
    internal interface IMessage
    {
        void Encours(string libelle);
        void Liste(string libelle, TypeMessage.Icone icone);
        void ProgessionTotale(int pourcentage);
    }
}
