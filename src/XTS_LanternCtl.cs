/*
 * Swings this object's z rotation back and forth in an endless loop. Start draws a swing angle and
 * a pause length once. PlayShake then lerps the Euler angles by that angle over time seconds and
 * flips the angle's sign. After each out-and-back pair of swings it waits for the pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XTS_LanternCtl : MonoBehaviour
{
    private float range;
    private float spacingTime;

    public float rangeMin = 5f;
    public float rangeMax = 10f;

    public float spacingTimeMax = 1f;
    public float spacingTimeMin = 2f;

    public float time = 1f;

    // Start is called before the first frame update
    void Start()
    {
        range = Random.Range(rangeMin, rangeMax);
        spacingTime = Random.Range(spacingTimeMin, spacingTimeMax);
        StartCoroutine(PlayShake());
    }

    private IEnumerator PlayShake()
    {
        float range = this.range;
        int times = 0;
        while (true)
        {
            Vector3 destRotation = gameObject.transform.eulerAngles + new Vector3(0, 0, range);
            Vector3 orgRotation = gameObject.transform.eulerAngles;
            float timer = 0;
            while (timer / time < 1f)
            {
                gameObject.transform.eulerAngles = Vector3.Lerp(orgRotation, destRotation, timer / time);
                timer += Time.deltaTime;
                yield return null;
            }
            gameObject.transform.eulerAngles = destRotation;
            range = -range;
            times++;
            yield return null;
            // times counts swings, so with range 7 the object turns +7, then −7 back to where it
            // started, then waits spacingTime before the next pair.
            if (times > 1)
            {
                yield return new WaitForSeconds(spacingTime);
                times = 0;
            }
        }

    }
}
