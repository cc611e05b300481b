/*
 * Slides this object from StartPosition to the spot it was placed at in the scene. It also eases
 * m_object's scale toward a maximum or minimum depending on Agrandir or retrecir. Two seconds
 * after each enable, it switches on Rotation_OBJET. Disabling snaps the object back to
 * StartPosition so the next enable replays the slide-in.
 */
using UnityEngine;
using System.Collections;

public class apparition_GO : MonoBehaviour
{
    public GameObject m_object;
    public Vector3 minLocalScale;
    public Vector3 maxLocalScale;
    public float speed = 0.5f;
    public GameObject Rotation_OBJET;
    public Vector3 StartPosition;
    public Vector3 FinalPosition;

    private bool m_bResizing = false;
    public void OnDisable()
    {
        Debug.Log("INITIALISATION ANIM à 0");
        transform.position = StartPosition;
    }
    public void Agrandir()
    {
        m_bResizing = true;

    }
    public void retrecir()
    {
        m_bResizing = false;

    }

    void Update()
    {


        if (m_bResizing == true)
        {
            // Moves a fraction of the remaining gap each frame, which gives ease-out motion that
            // never lands exactly. For example, speed 0.5 at 60 fps closes about 0.8% of the scale
            // gap per frame.
            m_object.transform.localScale = Vector3.Lerp(m_object.transform.localScale, maxLocalScale, speed * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, FinalPosition, speed * Time.deltaTime * 1.5f);
        }
        else if (m_bResizing == false)
        {
            // Position keeps easing toward FinalPosition in both states; only the scale target
            // changes.
            transform.position = Vector3.Lerp(transform.position, FinalPosition, speed * Time.deltaTime * 1.5f);
            m_object.transform.localScale = Vector3.Lerp(m_object.transform.localScale, minLocalScale, speed * Time.deltaTime);
        }
    }
    void Start()
    {
        m_object.transform.localRotation = Quaternion.Euler(-96.142f, 203f, -12.78198f);
        // Saves the position set in the scene as the destination before jumping to the start
        // point.
        FinalPosition = transform.position;
        transform.position = StartPosition;
        
    }
    public void OnEnable()
    {
        StartCoroutine("activation_animation_eclated");
    }
    IEnumerator activation_animation_eclated()
    {
        yield return new WaitForSeconds(2f);
        Rotation_OBJET.SetActive(true);
    }
}
