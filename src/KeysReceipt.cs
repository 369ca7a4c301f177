/*
 * A PurchaseReceipt subtype that adds nothing and keeps the inherited OnEnable.
 */
using UnityEngine;
using pririto.core;
using pririto.storage;
using pririto.storage.io;
using pririto.storage.utils;
using pririto.logging;
using pririto.audio;

public class KeysReceipt : PurchaseReceipt
{
}
