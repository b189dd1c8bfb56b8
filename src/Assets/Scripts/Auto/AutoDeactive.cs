/*
 * Waits delay seconds after being enabled, then deactivates the object assigned to show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDeactive : MonoBehaviour
{
    public float delay = 1f;
    public GameObject show;

    void OnEnable()
    {
        StartCoroutine(Hide());
    }

    void OnDisable()
    {
        StopCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(delay);
        show.SetActive(false);
    }
}
