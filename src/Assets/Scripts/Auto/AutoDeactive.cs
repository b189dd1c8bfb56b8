using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDeactive : MonoBehaviour
{
    public float delay = 1f;
    public GameObject show;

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
        show.SetActive(false);
    }
}
