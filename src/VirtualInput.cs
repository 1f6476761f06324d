/*
 * Global store of axis values and button states, kept in a lazily created single instance and
 * indexed by enum value. A value stays as set until it is set again.
 */
using UnityEngine;
using System;

public class VirtualInput {
	private static VirtualInput _instance;

	private float[] axisData;
	private bool[] buttonData;

	private int axisCount;
	private int buttonCount;

	public enum Button {
		Jump,
		Fire,
		FireAlt,
		Gas,
		Break,
		SteerLeft,
		SteerRight,
		Run
	}

	public enum Axis {
		Vertical,
		Horizontal,
		LookVertical,
		LookHorizontal
	}

	private VirtualInput () {
		// Array sizes come from the enum counts and entries are indexed by each member's integer
		// value, so enum members must stay numbered from 0 upward without gaps.
		axisCount = Enum.GetValues(typeof(Axis)).Length;
		axisData = new float[axisCount];

		for (int i = 0; i < axisCount; i++) {
			axisData[i] = 0;
		}

		buttonCount = Enum.GetValues(typeof(Button)).Length;
		buttonData = new bool[buttonCount];

		for (int i = 0; i < buttonCount; i++) {
			buttonData[i] = false;
		}

	}

	private static VirtualInput instance {
		get {
			if (_instance == null) {
				_instance = new VirtualInput();
			}

			return _instance;
		}
	}

	public static float GetAxis (Axis axis) {
		return instance.axisData[(int)axis];
	}

	public static void SetAxis (Axis axis, float value) {
		instance.axisData[(int)axis] = value;
	}

	public static bool GetButton (Button button) {
		return instance.buttonData[(int)button];
	}

	public static void SetButton (Button button, bool value) {
		instance.buttonData[(int)button] = value;
	}
}
