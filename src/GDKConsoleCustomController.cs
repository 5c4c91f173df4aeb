/*
 * Declares an empty Unity component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;

public class GDKConsoleCustomController : MonoBehaviour
{
}
