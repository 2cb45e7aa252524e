/*
 * A text marker that stays hidden except on the editor server, where SetVisibility shows or hides
 * it and SetText changes its TextMesh; elsewhere FixedUpdate keeps its renderer off.
 */
using UnityEngine;

public class SelectedObjectIcons : MonoBehaviour
{
    private Transform target;
    public static SelectedObjectIcons thisInstance;
    // Use this for initialization
    void Start()
    {
        thisInstance = this;
        GetComponent<Renderer>().material.color = ColorsCustom.blueBright;
        GetComponent<Renderer>().enabled = false;
        if (GameObject.FindWithTag("Player") != null)
        {
            target = GameObject.FindWithTag("Player").transform;
        }
        else if (GameObject.FindWithTag("TemporaryPlayer") != null)
        {
            target = GameObject.FindWithTag("TemporaryPlayer").transform;
        }
    }

    public void SetVisibility( bool passedVisibility )
    {
        if (GameManager.isEditorServer)
        {
            GetComponent<Renderer>().enabled = passedVisibility;
        }
    }

    void FixedUpdate()
    {
        if (!GameManager.isEditorServer)
        {
            if (GetComponent<Renderer>().enabled)
            {
                GetComponent<Renderer>().enabled = false;
            }
        }
    }

	// Update is called once per frame
	void Update () {
		// Aims at the camera position mirrored through this object, so forward points away from
		// the camera and text reads unreversed; e.g. object at origin, camera at (0,0,-5), target
		// (0,0,5).
		transform.LookAt(2 * transform.position - Camera.main.transform.position);
	}

    public void SetText( string passedText )
    {
        GetComponent<TextMesh>().text = passedText;
    }
}
