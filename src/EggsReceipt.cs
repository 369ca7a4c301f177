/*
 * A PurchaseReceipt subtype that adds nothing and keeps the inherited OnEnable.
 */
using UnityEngine;
using pririto.storage;
using pririto.audio;

public class EggsReceipt : PurchaseReceipt
{}
