/*
 * MonoBehaviour whose Start and Update callbacks contain no statements.
 */
using UnityEngine;

public class ChangeGamemode : MonoBehaviour
{

    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
