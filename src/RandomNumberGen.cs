/*
 * Draws a pseudo-random integer below Range each frame from a linear congruential generator and
 * shows it, with the running mean, in txt.
 */
using UnityEngine;

public class RandomNumberGen : MonoBehaviour
{
    public TextMesh txt;
    // Use this for initialization
    void Start()
    {

    }

    float Average;
    float current;
    float last;
    long numberOfiteration;
    // Update is called once per frame
    void Update()
    {
        current = (CustomRandom() );
        numberOfiteration++;
        // Running mean: on the third draw with old mean 4 and value 7 it becomes (4 * 2 + 7) / 3 =
        // 5.
        Average = (Average * (numberOfiteration - 1) + current) / numberOfiteration;
        txt.text = current + " || " + Average;
        print(current);
    }
    void FixedUpdate()
    {
    }
    public int Range = 10;
    int Seed = 1;
    float CustomRandom()
    {
        // Int overflow wraps here under C#'s default unchecked arithmetic, so Seed can go
        // negative.
        Seed = Seed * 1103515245 + 12345; //Original
        int RNum = (int)((Seed / 65536.0f) % 32768);
        // A negative seed gives a negative remainder, flipped so the result lands in 0..Range-1;
        // Range must not be zero.
        if (RNum < 0)
        {
            RNum = -RNum;
        }
        RNum %= Range;
        return RNum;
    }
}
