/*
 * Builds a quadratic Bezier arc from a start point to a target, with its control point raised
 * above the midpoint between this object and the target, and can mark the arc with prefab spheres.
 * Update follows moving transforms and rebuilds the curve when the target moves; ShowPreview and
 * HidePreview switch the spheres between the curve and a distant parking point.
 */
using UnityEngine;

public class SplineMove : MonoBehaviour {
    public Transform start;
    public Vector3 startPos;

    public Transform target;
    public Vector3 targetPos;

    public int SpheresCount;

    Vector3 targetLastPosition;

    Vector3 center;
    public Bezier3 curve;

    private float timer;


    bool isPreviewEnabled;

    public GameObject spherePrefab;
    public bool displayPreview = false;

    GameObject[] spheres = null;

	// Use this for initialization
	void Start () {

        if (Application.loadedLevel >= 5)
            SpheresCount = 40;



        //Binding PreviewPoints and startPos, endPoiunt.
        if (start != null)
            startPos = start.position;
        else 
            if (startPos == Vector3.zero)
            startPos = transform.position;

	    // With start unset, startPos keeps a nonzero inspector value and otherwise falls back to
	    // this object's position; a target transform overrides targetPos outright.
	    if (target != null)
            targetPos = target.position;

        changeBezier();

        // Spheres made here stay parked until ShowPreview, since isPreviewEnabled is still false.
        if (displayPreview)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }
        else
        {
            isPreviewEnabled = false;
        }
            
        if (target != null)
            targetLastPosition = target.position;
        else
            targetLastPosition = targetPos;
        
	}
	
	// Update is called once per frame
	void Update () {

        if (target != null)
        {
            targetPos = target.position;
        }

        if (start != null)
        {
            if (start.position != startPos)
                startPos = start.position;
        }

        // Only a change of targetPos rebuilds the curve, so a moved start waits for the next
        // rebuild; targetLastPosition is refreshed only while the preview shows, so with it hidden
        // a moved target rebuilds every frame.
        if (targetPos != targetLastPosition)
        {
            changeBezier();
        }

        if (isPreviewEnabled)
        {
            // Spheres follow the curve every frame the preview is shown, moved target or not.
            for (int i = 0; i < spheres.Length; i++)
            {
                // The parameter equals i / spheres.Length: with 40 spheres, sphere 20 sits at t =
                // 0.5 and the last at 0.975.
                spheres[i].transform.position = curve.GetPoint(i * 0.1f / (spheres.Length / 10f));
            }
            if (target != null)
                targetLastPosition = target.position;
            else
                targetLastPosition = targetPos;

        }
	}


    void changeBezier()
    {
        Vector3 targetDeltaDist = targetPos - transform.position;
        // The control point sits half the distance above the midpoint: with start at this object,
        // a target 10 units away on level ground puts it 5 up and the arc's middle 2.5 up.
        Vector3 middle = Vector3.MoveTowards(transform.position, targetPos, targetDeltaDist.magnitude / 2);
        center = middle + Vector3.up * targetDeltaDist.magnitude / 2;

        curve = new Bezier3(startPos, center, targetPos);
    }


    public void ShowPreview()
    {
        if (spheres == null)
        {
            spheres = new GameObject[SpheresCount];
            for (int i = 0; i < SpheresCount; i++)
            {
                spheres[i] = (GameObject)Instantiate(spherePrefab, new Vector3(-9999, -9999, -9999), Quaternion.identity);
            }
        }


        isPreviewEnabled = true;
    }

    public void HidePreview()
    {
        isPreviewEnabled = false;
        // Requires spheres, created in Start with displayPreview or by ShowPreview.
        for (int i = 0; i < spheres.Length; i++)
        {
            spheres[i].transform.position = new Vector3(-9999, -9999, -9999);
        }
    }
} 

public class Bezier3
{

    public Vector3 a;
    public Vector3 b;
    public Vector3 c;
    public Bezier3(Vector3 a, Vector3 b, Vector3 c)
    {
        this.a = a;
        this.b = b;
        this.c = c;
    }

    public virtual Vector3 GetPoint(float t)
    {
        float t1 = 1 - t;

        float tt1 = t1 * t1;
        float _2t1t = 2 * t * t1;
        float tt = t * t;

        return new Vector3(
            a.x * tt1 + b.x * _2t1t + c.x * tt,
            a.y * tt1 + b.y * _2t1t + c.y * tt,
            a.z * tt1 + b.z * _2t1t + c.z * tt);
    }
}
