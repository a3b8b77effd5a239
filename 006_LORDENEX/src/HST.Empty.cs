using DORTAREN;
using UMAPILib;
using ADODB;

namespace LORDENEX
{
  public partial class HST
  {
  }
}
