/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

using pririto.logging;

public class StoreWindowManager : MonoBehaviour
{

}
