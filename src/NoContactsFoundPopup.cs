/*
 * Declares an empty popup component with no fields or behavior.
 */
using UnityEngine;

public class NoContactsFoundPopup : MonoBehaviour
{
}
