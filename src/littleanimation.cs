using UnityEngine;

public class littleanimation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Needs an Animator on the same object with float parameters moveX and moveY.
        Animator m_anim = gameObject.GetComponent<Animator>();
        m_anim.SetFloat("moveX", 0);
        // Set once here, so the walk direction never changes afterwards.
        m_anim.SetFloat("moveY", 1);  //只会一直往前走，所以这里把x和y速度定死。
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
