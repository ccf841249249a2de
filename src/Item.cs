/*
 * Empty MonoBehaviour with no fields or methods, adding no behaviour of its own.
 */
using UnityEngine;

public class Item : MonoBehaviour
{

}
