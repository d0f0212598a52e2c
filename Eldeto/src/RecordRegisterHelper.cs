/*
 * Declares a static hook that takes a user id and has an empty body.
 */
using Eldeto.Common;
using UnityEngine;
using ObnoRio;

public class RecordRegisterHelper
{
    public static void recordRegisterMethod(uint uid)
    {
    }
}
