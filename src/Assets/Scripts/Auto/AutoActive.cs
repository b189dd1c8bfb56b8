/*
 * Waits delay seconds after being enabled, then activates the object assigned to hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoActive : MonoBehaviour
{
    public float delay = 1f;
    public GameObject hide;

    void OnEnable()
    {
        StartCoroutine(Show());
    }

    void OnDisable()
    {
        StopCoroutine(Show());
    }

    IEnumerator Show()
    {
        yield return new WaitForSeconds(delay);
        hide.SetActive(true);
    }
}
