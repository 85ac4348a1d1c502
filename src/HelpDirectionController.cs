/*
 * Shows a dotted aiming line at a given position, tilted by wind and level, with a band of three
 * bright dots running along it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HelpDirectionController : MonoBehaviour
{
    public GameObject lineConteiner;
    public SpriteRenderer[] items;
    /// <summary>
    /// Tilt in degrees for wind strengths 0 to 8; the absolute wind value must not exceed 8.
    /// </summary>
    private float[] angles = new float[9] {0, 5, 10, 12, 19, 30, 45, 70, 80};

    // Use this for initialization
    void Start()
    {
        Align();
        Hide();
    }

    public void Show(Vector3 pos, int wind, int level)
    {
        lineConteiner.transform.position = pos;
        lineConteiner.SetActive(true);
        // Example: wind -3 on level 2 gives -(12 + 2) = -14 degrees about z.
        lineConteiner.transform.localEulerAngles = Vector3.forward * (angles[Mathf.Abs(wind)] + level) * (wind < 0 ? -1 : 1);
        StopCoroutine("Anim");
        StartCoroutine("Anim");

    }

    public void Hide()
    {
        lineConteiner.SetActive(false);
    }

    void Align()
    {
        for (int i = 0; i < items.Length; i++)
        {
            // Item i sits 0.25 + 0.1i units up and shrinks by 0.02 per step, so item 5 sits at
            // 0.75 with scale 0.3.
            items[i].transform.localPosition = Vector3.up * (0.25f + i * 0.1f);
            items[i].transform.localScale = Vector3.one * (0.4f - i * 0.02f);
        }
    }

    IEnumerator Anim()
    {
        float interval = 0.1f;
        int itemCointer = 0;
        while (true)
        {
            foreach (SpriteRenderer item in items)
            {
                // Every 0.1 s all dots dim to 30% alpha and three in a row, wrapping past the end,
                // light up.
                item.color = new Color(1, 1, 1, 0.3f);
            }
            items[itemCointer % items.Length].color = Color.white;
            items[(itemCointer + 1) % items.Length].color = Color.white;
            items[(itemCointer + 2) % items.Length].color = Color.white;
            itemCointer++;
            yield return new WaitForSeconds(interval);
        }
    }
    
	
	// Update is called once per frame
	void Update () {
	
	}
}
