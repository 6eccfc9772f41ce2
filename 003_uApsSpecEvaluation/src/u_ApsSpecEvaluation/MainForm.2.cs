using System.Windows.Forms;
using MICRO_USB2_DLL = MICRO_USB2_CLR_DLL ;

namespace u_ApsSpecEvaluation
{
}
