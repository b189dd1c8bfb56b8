/*
 * Holds tag name constants, and Punishment is its only one.
 */
using UnityEngine;

public class Tags
{
    public const string Punishment = "Punishment";
}
