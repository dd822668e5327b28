/*
 * Shows one object from a list at a time, switching to the next every cycleDelay seconds and
 * wrapping to the first. Awake hides them all, then either starts cycling or disables the
 * component until StartCycling is called.
 */
using UnityEngine;

public class CycleThroughObjectsOnTimer : MonoBehaviour
{
    [SerializeField] private float cycleDelay = 3.0f;
    [SerializeField] private GameObject[] objectList;
    [SerializeField] private bool cycleOnAwake;

    private float nextChangeTime;
    private int currentObjectIndex;
    private bool cycling;


    private void Awake()
    {
        for (int i = 0; i < objectList.Length; i++)
        {
            objectList[i].SetActive(false);
        }

        if (cycleOnAwake)
        {
            StartCycling();
        }
        else
        {
            enabled = false;
        }
    }

    public void StartCycling()
    {
        cycling = true;
        // Assumes at least one entry; an empty objectList throws here.
        objectList[0].SetActive(true);
        currentObjectIndex = 0;
        SetNextChangeTime();
        // Turns Update back on after Awake may have disabled the component.
        enabled = true;
    }

    private void ShowNext()
    {
        objectList[currentObjectIndex].SetActive(false);
        currentObjectIndex++;

        // With three objects, leaving index 2 moves to 3, which wraps to 0.
        if (currentObjectIndex >= objectList.Length)
        {
            currentObjectIndex = 0;
        }

        objectList[currentObjectIndex].SetActive(true);
        SetNextChangeTime();
    }

    private void SetNextChangeTime()
    {
        nextChangeTime = Time.time + cycleDelay;
    }

    private void Update()
    {
        if (!cycling)
        {
            return;
        }

        if (Time.time >= nextChangeTime)
        {
            ShowNext();
        }
    }
}
