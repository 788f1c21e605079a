using Ixtelin.Synapse3.Common;
using System.Windows.Controls;

namespace Ixtelin.Darlene.UI
{
    //Darlene Main Control
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
    }
}
