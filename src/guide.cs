using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only holds the four guide step objects. WithDrawControl hides its own step_with_draw reference.
/// </summary>
public class guide : MonoBehaviour
{
    public GameObject step_creat_chicken;  //第一步生蛋页
    public GameObject step_get_feed;   //第二步获取饲料帮助
    public GameObject step_use_super_feed;   //第三步使用超级饲料
    public GameObject step_with_draw;   //第四步提现按钮

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
