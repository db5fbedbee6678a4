/*
 * Makes one chicken roam and plays its body animation. SetchickenDefaultStatus puts the parent
 * back at the local origin and starts a chain of linear DOTween moves. Each leg's OnComplete calls
 * SetChickenMove again, which picks a fresh random target from GetNextPos, so roaming goes on
 * until the tween is killed in OnDisable or by RewardMyChicken. SetChickenAnim chooses the little
 * or big clip set by the stored weight and pauses roaming for statuses 2 and 5. The action methods
 * switch on an effect object and pass -1 to ChickenData, which hides the status buttons.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 鸡的动画
/// </summary>
public class ChickenAnim : BaseBehaviour {

    ChickenData m_ChickenData;
    Animator m_Animator;

    /// <summary>
    /// Only compared with 1 to choose the clip set. ResetChickenWeight changes it without replaying
    /// the current clip.
    /// </summary>
    double m_Weight;
    /// <summary>
    /// Also used as the z of every move target, and as the id removed from the shared list after a
    /// reward.
    /// </summary>
    int m_ChickenID;

    /// <summary>
    /// Scratch vector. Inside GetNextPos its x holds the difference between the old and new x.
    /// </summary>
    Vector3 m_Vector3;

    /// <summary>
    /// x and y of the last chosen target. The next step is measured against these.
    /// </summary>
    float posX;
    float posY;

    /// <summary>
    /// The leg now in progress. The chain continues only through OnComplete, so killing this leg
    /// ends roaming.
    /// </summary>
    DG.Tweening.Tweener m_MoveTweener;

    public GameObject EatFoodObj;

    public GameObject EatSuperFoodObj;

    public GameObject CureObj;

    public GameObject CleanBugObj;

    private void Awake()
    {
        m_ChickenData = transform.GetComponent<ChickenData>();
        m_Animator = transform.GetComponent<Animator>();
        // Overwritten with zero once SetChickenPos runs.
        m_Vector3 = transform.parent.localPosition;
    }

    private void OnDisable()
    {
        if (m_MoveTweener != null)
        {
            m_MoveTweener.Kill();
        }
    }

    /// <summary>
    /// The order matters. The position is reset first so that the first target is measured from the
    /// origin, and the move starts before SetChickenAnim so that a sick or eating status can pause
    /// the new tween.
    /// </summary>
    public void SetchickenDefaultStatus(int chickenId, int status , double weight)
    {
        m_ChickenID = chickenId;
        m_Weight = weight;
        SetChickenPos();
        SetChickenMove();
        SetChickenAnim(status);
    }

    /// <summary>
    /// 重置鸡的重量
    /// </summary>
    /// <param name="weight"></param>
    public void ResetChickenWeight(double weight)
    {
        m_Weight = weight;
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    public void SetChickenAnim(int status)
    {
        if (m_Animator != null)
        {
            // Below 1 uses the Little clips, so 0.9 is little and 1.0 is big.
            if (m_Weight < 1)
            {
                //小鸡
                switch (status)
                {
                    case 1://正常
                        m_Animator.Play("LittltChickenMove");
                        break;
                    case 2://生病
                        m_Animator.Play("LittleChickenShengbing");
                        break;
                    case 3://烦躁
                        m_Animator.Play("LittleChickenFanzao");
                        break;
                    case 4://大鸡
                        m_Animator.Play("LittltChickenMove");
                        break;
                    case 5://吃东西
                        m_Animator.Play("LittleChickenNormal");
                        break;
                    default:
                        m_Animator.Play("LittltChickenMove");
                        break;

                }

            }
            else
            {
                //大鸡
                switch (status)
                {
                    case 1://正常
                        m_Animator.Play("BigChickenMove");
                        break;
                    case 2://生病
                        m_Animator.Play("BigChickenShengbing");
                        break;
                    case 3://烦躁
                        m_Animator.Play("BigChickenFanzao");
                        break;
                    case 4://大鸡
                        m_Animator.Play("BigChickenMove");
                        break;
                    case 5://吃东西
                        m_Animator.Play("BigChickenNormal");
                        break;
                    default:
                        m_Animator.Play("BigChickenMove");
                        break;
                }

            }
        }

        // Statuses 2 and 5 hold the chicken still, and any other status resumes the paused leg.
        // Before any move exists the tween is null, and only the clip changes.
        if (status == 2 || status == 5)
        {
            if (m_MoveTweener != null)
            {
                m_MoveTweener.Pause();
            }
        }
        else
        {
            if (m_MoveTweener != null)
            {
                m_MoveTweener.Play();
            }
        }
    }

    private void Update()
    {
        float y = transform.parent.localPosition.y;
        // The local z follows the parent's height as |y + 1000|. For example, y = -190 gives 810
        // and y = 230 gives 1230.
        transform.localPosition = new Vector3(0, 0, Mathf.Abs(y + 1000));
    }

    /// <summary>
    /// 设置Pos的默认值
    /// </summary>
    private void SetChickenPos()
    {
        // Every reset starts at (0, 0), so posX and posY also begin at 0.
        transform.parent.localPosition = Vector3.zero;
        m_Vector3 = transform.parent.localPosition;
        posX = m_Vector3.x;
        posY = m_Vector3.y;
    }

    /// <summary>
    /// 设置Move的移动
    /// </summary>
    private void SetChickenMove()
    {
        Vector3 rePos = GetNextPos();

        m_Vector3 = transform.parent.localPosition;
        // The chicken turns 180° about y when the target lies to the right; otherwise it uses the
        // default facing.
        if (rePos.x > m_Vector3.x)
        {

            transform.rotation = Quaternion.Euler(0f, 180f, 0f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }

        // Distance divided by 60 units per second. Example: 300 units takes 5 s.
        float duration = Vector3.Distance(transform.parent.localPosition, rePos) / 60;//间距 / 速度 = 时间
        // Linear easing keeps the speed even along the leg. OnComplete re-enters SetChickenMove
        // and starts the next leg.
        m_MoveTweener = transform.parent.DOLocalMove(rePos, duration).SetEase(Ease.Linear).OnComplete(MoveAnimEnd);

    }

    //动画完成
    private void MoveAnimEnd()
    {
        SetChickenMove();
    }


    /// <summary>
    /// x is drawn between -300 and 300 and drawn again until it differs from the previous x by more
    /// than 50; y works the same way between -190 and 230. Example: with a previous x of 100, a
    /// draw of 120 gives -20 and is drawn again, while -40 gives 140 and is kept.
    /// </summary>
    private Vector3 GetNextPos()
    {

        float lastX = 0;
        do
        {
            lastX = UnityEngine.Random.Range(-300f, 300f);
            if (posX <= 0 && lastX <= 0)
            {
                m_Vector3.x = posX - lastX;
            }
            else
            {
                m_Vector3.x = posX - lastX;
            }
        }
        while (Mathf.Abs(m_Vector3.x) <= 50);
        posX = lastX;

        float lastY = 0;
        float tempPosY;
        do
        {
            lastY = UnityEngine.Random.Range(-190f, 230f);
            if (posY <= 0 && lastY <= 0)
            {
                tempPosY = posY - lastY;
            }
            else
            {
                tempPosY = posY - lastY;
            }
        }
        while (Mathf.Abs(tempPosY) <= 50);
        posY = lastY;
        return new Vector3(posX, posY, m_ChickenID);
    }

    /// <summary>
    /// 鸡吃东西动画
    /// </summary>
    public void ChickenEatFoodAnim()
    {
        //状态动画
        SetChickenAnim(5);
        // SetChickenAnim(5) has already paused roaming. The -1 hides every status button in
        // ChickenData and leaves its stored status unchanged.
        EatFoodObj.SetActive(true);
        //UI动画
        m_ChickenData.SetChickenStatus(-1);
    }

    /// <summary>
    /// 鸡吃超级食物动画
    /// </summary>
    public void ChickenEatSuperFoodAnim()
    {
        SetChickenAnim(5);
        EatSuperFoodObj.SetActive(true);
        m_ChickenData.SetChickenStatus(-1);
    }

    /// <summary>
    /// 鸡治疗动画
    /// </summary>
    public void ChickenCureAnim()
    {
        // Curing and bug cleaning leave the current clip and roaming as they are.
        CureObj.SetActive(true);
        m_ChickenData.SetChickenStatus(-1);
    }

    /// <summary>
    /// 治疗捉虫虫动画
    /// </summary>
    public void CleanBugAnim()
    {
        CleanBugObj.SetActive(true);
        m_ChickenData.SetChickenStatus(-1);
    }





    /// <summary>
    /// 奖励我的鸡
    /// </summary>
    public void RewardMyChicken()
    {
        // Roaming is stopped first so that only the reward tween moves the parent. The shrink to
        // 0.3 and the move to the shop position each take 1 second, and only the move's completion
        // leads to removal.
        if (m_MoveTweener != null)
        {
            m_MoveTweener.Kill();
        }
        transform.parent.DOScale(0.3f, 1);
        transform.parent.DOMove(GameDataControl.CreateInstance().GetRewardShopPos, 1).OnComplete(RewardAnimEnd);
    }


    /// <summary>
    /// 奖励结束
    /// </summary>
    private void RewardAnimEnd()
    {
        // The id is removed from the shared list before the parent object is destroyed.
        GameDataControl.CreateInstance().GetSellChicken(m_ChickenID);
        DestroyMyObj(transform.parent);

    }


    private void OnMouseDown()
    {
        // The background music object is looked up by name on every click.
        GameObject.Find("Music_Background").GetComponent<MusicPlayerControl>().playCrowAudio();
    }
}
