/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using pririto.storage;

public class ClubsReceipt : MonoBehaviour {}
