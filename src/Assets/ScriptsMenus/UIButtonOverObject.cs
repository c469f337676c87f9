/*
 * Sizes an Image to the on-screen rectangle covered by root's BoxCollider. Start computes the
 * box's eight world corners once, and UpdateButton projects them through the main camera. The
 * projected rectangle's width and height become the image's sizeDelta, and this repeats each frame
 * when updateAdjust is set. Only the size is set, and the corners are not recomputed, so moving
 * root after Start leaves them in place.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Scripts/GUI/UIButtonOverObject")]
public class UIButtonOverObject : MonoBehaviour
{
    private const int pointSize = 8;

    public Image image;
    public Transform root;

    public bool updateAdjust = false;

    private Vector3[] points = new Vector3[pointSize];

    void Start()
    {
        BoxCollider boxCollider = root.GetComponent<BoxCollider>();

        // Points 0 and 1 are opposite corners, with the center scaled along with the size. With
        // center zero, size 2 and scale 1, they are (1,1,1) and (-1,-1,-1).
        points[0] = Vector3.Scale(boxCollider.center + boxCollider.size / 2, root.lossyScale);
        points[1] = Vector3.Scale(boxCollider.center - boxCollider.size / 2, root.lossyScale);
        // The remaining six corners mix the components of those two points.
        points[2] = new Vector3(points[0].x, points[0].y, points[1].z);
        points[3] = new Vector3(points[0].x, points[1].y, points[0].z);
        points[4] = new Vector3(points[1].x, points[0].y, points[0].z);
        points[5] = new Vector3(points[0].x, points[1].y, points[1].z);
        points[6] = new Vector3(points[1].x, points[0].y, points[1].z);
        points[7] = new Vector3(points[1].x, points[1].y, points[0].z);

        // Rotating and then adding the position turns the scaled local offsets into world points.
        points[0] = root.transform.position + root.transform.rotation * points[0];
        points[1] = root.transform.position + root.transform.rotation * points[1];
        points[2] = root.transform.position + root.transform.rotation * points[2];
        points[3] = root.transform.position + root.transform.rotation * points[3];
        points[4] = root.transform.position + root.transform.rotation * points[4];
        points[5] = root.transform.position + root.transform.rotation * points[5];
        points[6] = root.transform.position + root.transform.rotation * points[6];
        points[7] = root.transform.position + root.transform.rotation * points[7];

        UpdateButton();
    }


    private void UpdateButton()
    {
        Vector3[] screenPoints = new Vector3[pointSize];

        for (int i = 0; i < pointSize; ++i)
        {
            screenPoints[i] = Camera.main.WorldToScreenPoint(points[i]);
        }

        // Only x and y are compared, because the projected z is depth.
        Vector3 screenMinPoints = screenPoints[0];
        for (int i = 0; i < pointSize; ++i)
        {
            if (screenPoints[i].x < screenMinPoints.x)
            {
                screenMinPoints.x = screenPoints[i].x;
            }
            if (screenPoints[i].y < screenMinPoints.y)
            {
                screenMinPoints.y = screenPoints[i].y;
            }
        }


        Vector3 screenMaxPoints = screenPoints[0];
        for (int i = 0; i < pointSize; ++i)
        {
            if (screenPoints[i].x > screenMaxPoints.x)
            {
                screenMaxPoints.x = screenPoints[i].x;
            }
            if (screenPoints[i].y > screenMaxPoints.y)
            {
                screenMaxPoints.y = screenPoints[i].y;
            }
        }

        // For example, projected x values ranging from 100 to 260 give a width of 160.
        float width = Mathf.Abs(screenMaxPoints.x - screenMinPoints.x);
        float height = Mathf.Abs(screenMaxPoints.y - screenMinPoints.y);

        RectTransform rectTransform = image.GetComponent<RectTransform>();

        rectTransform.sizeDelta = new Vector2(width, height);
    }

    void Update()
    {
        if (updateAdjust)
        {
            UpdateButton();
        }
    }
}
