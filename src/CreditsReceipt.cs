/*
 * A PurchaseReceipt subtype that adds nothing and keeps the inherited OnEnable.
 */
using UnityEngine;
using pririto.storage;

public class CreditsReceipt : PurchaseReceipt{}
