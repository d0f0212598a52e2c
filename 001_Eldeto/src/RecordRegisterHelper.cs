using Eldeto.Common;
using Eldeto.Common.HallLogic.Common;
using Eldeto.Common.HallLogic.Common.Helper;
using UnityEngine;
using ObnoRio;

public class RecordRegisterHelper
{
    public static void recordRegisterMethod(uint uid)
    {
    }
}
