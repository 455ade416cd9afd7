/*
 * Holds empty Start and Update, so the component does nothing at runtime.
 */
using UnityEngine;
public class Rot : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }



}
