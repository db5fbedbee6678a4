/*
 * Gives derived behaviours a shared spawn pool looked up by name, plus a despawn helper that skips
 * objects the pool did not spawn.
 */
using DG.Tweening;
using UnityEngine;

public class BaseBehaviour : MonoBehaviour
{
    //对象池 吐司和小鸡共用一个
    public PathologicalGames.SpawnPool m_ObjectPool
    {
        get { return PathologicalGames.PoolManager.Pools["GameObjectPool"]; }
    }


    private void Awake()
    {
    }


    public void DestroyMyObj(Transform obj)
    {
        if (m_ObjectPool.IsSpawned(obj))
        {
            m_ObjectPool.Despawn(obj);
        }
    }
}
