/*
 * Cycles a RawImage through a list of textures, switching every time seconds as measured by
 * Time.fixedTime.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CreditsImages : MonoBehaviour
{
    [SerializeField]
    public List<Texture> textures;
    private int i;
    public float time = 6f;
    private float totalTime;
    private float initialTime;

    void Start()
    {
        i = 0;
        totalTime = time;
        initialTime = Time.fixedTime;
    }

    // Update is called once per frame
    void Update()
    {
        // With time at 6, switches happen at 6, 12 and 18 seconds; textures[0] is never set here,
        // so the first swap shows index 1.
        if (((Time.fixedTime - initialTime) > totalTime))
        {
            i++;
            if (i < textures.Count)
            {
                GetComponent<RawImage>().texture = textures[i];
                totalTime += time;
            }
        }
    }
}
