/*
 * Declares Login, an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using Eldeto.Common;
using LitJson;

public class Login : MonoBehaviour
{
}
