/*
 * Holds UIFont references assigned in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class FontReferences : MonoBehaviour
{
    public UIFont[] fontReferences;
}
