/*
 * Declares CouponDisplay as a MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

using pririto.storage.io;
using pririto.storage.utils;
using pririto.view.core;
using pririto.extensions;
using pririto.logging;

using pririto.animation;


using obj = pririto.utils.TGUtils;
using storage = pririto.storage.PlayerPrefs;

public class CouponDisplay : MonoBehaviour {}
