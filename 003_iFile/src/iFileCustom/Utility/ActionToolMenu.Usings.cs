using FilingInformation;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Classes;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
  public partial class ActionToolMenu
  {
  }
}
