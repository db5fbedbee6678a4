using DG.Tweening;
using UnityEngine;

/// <summary>
/// Holds a DOTween sequence and a target offset; neither is driven by any shown method.
/// </summary>
public class Flybox : MonoBehaviour
{
    DG.Tweening.Tweener m_MoveTweener;
    Vector3 m_Vector3;

    Vector3 to_vector3;

    Sequence sequence = null;

    private void Awake()
    {

        to_vector3 = new Vector3(0, 328, 0);
    }

    // Start is called before the first frame update
    void Start()
    {
        sequence = DOTween.Sequence();
    }

    // Update is called once per frame
    void Update()
    {
 
    }

    void dissmissAnimSuccess()
    {
    }
}
