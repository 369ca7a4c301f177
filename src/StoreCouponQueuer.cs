/*
 * Holds a private couponWindow field and declares empty OnEnable and Update methods, so it does
 * nothing when enabled or on each frame.
 */
using UnityEngine;
using pririto.core;
using pririto.extensions;
using pririto.storage;
using pririto.storage.io;
using pririto.storage.utils;
using pririto.view.core;
using pririto.animation;
using pririto.audio;
using pririto.view;

using System;

using pririto.utils;

using Random = UnityEngine.Random;

using data = pririto.utils.DataUtilities;
using storage = pririto.storage.PlayerPrefs;
using obj = pririto.utils.TGUtils;

using URLMap = EndpointURLMap.URLMap;

public class StoreCouponQueuer : MonoBehaviour
{
	private GameObject couponWindow;

	void OnEnable()
	{}

	void Update()
	{}
}
