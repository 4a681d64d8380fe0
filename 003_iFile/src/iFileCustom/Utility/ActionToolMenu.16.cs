using FilingInformation;
using iFile.iFileCore.Classes;
using iFile.iFileCustom.Annual;
using iFile.iFileCustom.Annual.Filing;
using iFile.iFileCustom.Classes;
using iFile.iFileCustom.ClosedEndedFund.Filing;
using iFile.iFileCustom.Common;
using iFile.iFileCustom.Insurer.Filing;
using iFile.iFileCustom.MortgageBankingBusiness.Filing;
using iFile.iFileCustom.NonBanking.Filing;
using iFile.iFileCustom.PensionProvidentFund.Filing;
using iFile.iFileCustom.Properties;
using iFile.iFileCustom.PublicMutualFund.Filing;
using iFile.iFileCustom.SecuritiesBroker.Filing;
using iFile.iFileCustom.TakafulOperator.Filing;
using iFile.iFileCustom.TakavulFund.Filing;
using iFile.iFileCustom.TrusteeManager.Filing;
using iFile.iFileCustom.Widgets;
using iFile.iFileCustom.Widgets.Filing;
using System.Windows.Forms;

namespace iFile.iFileCustom.Utility
{
  public partial class ActionToolMenu
  {
  }
}
