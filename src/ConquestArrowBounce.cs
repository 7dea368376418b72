using UnityEngine;

public class ConquestArrowBounce : TOEMonoBehavior
{

    private float ySin;
    private float BaseVal;


    public Transform ArrowObject;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (ArrowObject != null)
        {
            // The phase advances 5 radians per second. x swings ±10.1 around BaseVal, once about
            // every 1.26 s.
            ySin += Time.deltaTime * 5;
            ArrowObject.localPosition = new Vector3(BaseVal + Mathf.Sin(ySin) * 10.1f, -17f, 0);
        }
    }
}
