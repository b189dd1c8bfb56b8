/*
 * Empty class with no members; it only imports UnityEngine.
 */
using UnityEngine;

public class Layers
{ 
    
}
