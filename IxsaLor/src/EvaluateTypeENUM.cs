/*
 * Names four evaluation points: before and after creating VBS, after executing it, and break.
 */
using System.Windows.Forms;

namespace IxsaLor
{
    public enum EvaluateTypeENUM
    {
        EvaluateType_BeforeCreateVBS,
        EvaluateType_AfterCreateVBS,
        EvaluateType_AfterExecutionVBS,
        EvaluateType_Break
    }
}
