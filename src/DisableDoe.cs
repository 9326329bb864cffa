/*
 * Declares a component with no members or behaviour of its own.
 */
using UnityEngine;
using DG.Tweening;

public class DisableDoe : MonoBehaviour {
}
