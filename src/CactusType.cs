/*
 * Holds an array of sprites assigned in the Unity inspector.
 */
using UnityEngine;

public class CactusType : MonoBehaviour
{
    public Sprite[] cactusSprites;
}
