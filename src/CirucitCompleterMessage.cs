/*
 * MonoBehaviour whose Start and Update callbacks contain no statements.
 */
using UnityEngine;

public class CirucitCompleterMessage : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
