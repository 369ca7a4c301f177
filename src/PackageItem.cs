/*
 * Declares PackageItem as a plain class, not a MonoBehaviour, with no fields or methods.
 */
using UnityEngine;
using pririto.core;
using pririto.extensions;
using pririto.storage.io;
using pririto.storage.utils;
using pririto.view.core;
using pririto.animation;

using System;

using Random = UnityEngine.Random;

using storage = pririto.storage.PlayerPrefs;
using data = pririto.utils.DataUtilities;
using obj = pririto.utils.TGUtils;

public class PackageItem
{
}
