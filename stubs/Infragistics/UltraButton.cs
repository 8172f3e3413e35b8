// Stand-in for the vendor's Infragistics.Win.Misc.UltraButton: a plain button that raises Click.
namespace Infragistics.Win.Misc
{
    public class UltraButton : System.Windows.Forms.Button
    {
    }
}
