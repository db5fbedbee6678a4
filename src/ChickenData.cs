/*
 * Shows one chicken's status and weight. It switches four button groups through their
 * CanvasGroups, fills a weight bar with a label, and scales the chicken in steps by weight. A
 * coroutine checks every 60 seconds whether to spawn a dropping and broadcasts the chicken's
 * position when it does. Passing -1 hides every group but keeps the stored status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChickenData : BaseBehaviour
{

    /// <summary>
    /// The base scale captured in Awake. Each growth step multiplies this base, so the steps do not
    /// compound.
    /// </summary>
    private Vector3 m_ChickenScale;
    public GameObject StatusPos;
    public GameObject EatGameObject;
    public GameObject FanzaoGameObject;
    public GameObject ShengbingGameObject;
    public GameObject ChulanGameObjece;
    public Image m_PorgressBar;
    public Text m_ProgressTv;

    int m_Status;

    IEnumerator creatBianBianIE = null;

    private void Awake()
    {
        m_ChickenScale = transform.localScale;
        creatBianBianIE = CreatBianBian();
    }


    private void OnEnable()
    {
        // The same enumerator is stopped and started again so that only one loop runs after
        // re-enabling.
        if (creatBianBianIE != null)
        {
            StopCoroutine(creatBianBianIE);
        }
        StartCoroutine(creatBianBianIE);
    }



    IEnumerator CreatBianBian()
    {
        while (true)
        {
            yield return new WaitForSeconds(60);
            // A dropping needs fewer than 5 on the field and a chicken left of x 200 and above y
            // -100. IsCreatBianBian then rolls 1 in 5 and raises the count itself. A chicken at
            // (250, 0) never drops.
            if (GameDataControl.CreateInstance().GetBianBianNum < 5)
            {
                if (transform.parent.localPosition.x < 200)
                {
                    if (transform.parent.localPosition.y > -100)
                    {
                        if (GameDataControl.CreateInstance().IsCreatBianBian())
                        {
                            EventCenter.Broadcast(MyEventType.CreatBianBian, transform.parent.localPosition);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// 设置鸡的体重
    /// </summary>
    /// <param name="currentWeight">当前重量</param>
    /// <param name="targetWeight">目标重量</param>
    public void SetChickenWeight(double currentWeight, double targetWeight)
    {

        // Fill is current over target after converting through strings to float, so 2.5 of 5 gives
        // 0.5. The label keeps one decimal, so 0.04 shows as "0.0".
        m_PorgressBar.fillAmount = float.Parse(currentWeight.ToString()) / float.Parse(targetWeight.ToString());
        m_ProgressTv.text = (currentWeight.ToString("#0.0") + "斤");
        SetChickenScale(float.Parse(currentWeight.ToString()));
    }

    /// <summary>
    /// 设置鸡的大小
    /// </summary>
    private void SetChickenScale(float weight)
    {
        // One step per whole unit of weight adds 0.1 to the scale and 10 to the anchor height,
        // capped at 1.5 and 50 from 5 upward. Example: 3.7 gives 1.3 and y 30.
        if (weight < 1)
        {
            StatusPos.transform.localPosition = Vector3.zero;
            transform.localScale = m_ChickenScale * 1;
        }
        else if (weight >= 1 && weight < 2)
        {
            StatusPos.transform.localPosition = new Vector3(0, 10);
            transform.localScale = m_ChickenScale * 1.1f;
        }
        else if (weight >= 2 && weight < 3)
        {
            StatusPos.transform.localPosition = new Vector3(0, 20);
            transform.localScale = m_ChickenScale * 1.2f;
        }
        else if (weight >= 3 && weight < 4)
        {
            StatusPos.transform.localPosition = new Vector3(0, 30);
            transform.localScale = m_ChickenScale * 1.3f;
        }
        else if (weight >= 4 && weight < 5)
        {
            StatusPos.transform.localPosition = new Vector3(0, 40);
            transform.localScale = m_ChickenScale * 1.4f;
        }
        else
        {
            StatusPos.transform.localPosition = new Vector3(0, 50);
            transform.localScale = m_ChickenScale * 1.5f;
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    public void SetChickenStatus(int status)
    {

        if (status != -1)
        {
            m_Status = status;
            Debug.Log("鸡的状态" + m_Status);

        }
        // Any status outside 1 to 4, including -1 and 5, hides all four groups.
        switch (status)
        {

            case 1://正常
                ShowCanvas(EatGameObject);
                DissmissCanvas(ShengbingGameObject);
                DissmissCanvas(FanzaoGameObject);
                DissmissCanvas(ChulanGameObjece);

                break;
            case 2://生病
                ShowCanvas(ShengbingGameObject);
                DissmissCanvas(EatGameObject);
                DissmissCanvas(FanzaoGameObject);
                DissmissCanvas(ChulanGameObjece);
                break;
            case 3://烦躁
                ShowCanvas(FanzaoGameObject);
                DissmissCanvas(ShengbingGameObject);
                DissmissCanvas(EatGameObject);
                DissmissCanvas(ChulanGameObjece);
                break;
            case 4://大鸡
                ShowCanvas(ChulanGameObjece);
                DissmissCanvas(ShengbingGameObject);
                DissmissCanvas(FanzaoGameObject);
                DissmissCanvas(EatGameObject);
                break;

            default:
                DissmissCanvas(EatGameObject);
                DissmissCanvas(ShengbingGameObject);
                DissmissCanvas(FanzaoGameObject);
                DissmissCanvas(ChulanGameObjece);
                break;
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="obj"></param>
    private void ShowCanvas(GameObject obj)
    {
        // Hiding works through alpha rather than SetActive. interactable and blocksRaycasts follow
        // the alpha so that hidden buttons cannot be tapped. Each of the four objects needs a
        // CanvasGroup.
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        cg.alpha = 1;
        cg.interactable = true;
        cg.blocksRaycasts = true;

    }

    /// <summary>
    /// Dissmiss界面
    /// </summary>
    /// <param name="obj"></param>
    private void DissmissCanvas(GameObject obj)
    {
        CanvasGroup cg = obj.GetComponent<CanvasGroup>();
        cg.alpha = 0;
        cg.interactable = false;
        cg.blocksRaycasts = false;

    }


}
