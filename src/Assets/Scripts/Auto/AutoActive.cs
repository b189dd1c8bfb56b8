using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoActive : MonoBehaviour
{
    public float delay = 1f;
    public GameObject hide;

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
        hide.SetActive(true);
    }
}
