/*
 * Wraps Physics.Raycast so a cast can ignore triggers or solid colliders. Each overload casts
 * once. When the hit collider fails CheckColliderType, it casts again from a point
 * nextCastIntervalDistance past the hit, along the same direction, and returns that cast's answer.
 * The caller therefore gets the first hit of the wanted kind, or false. Overloads without hitInfo
 * delegate to the matching overload that has it. Overloads with maxDistance shrink it by the
 * distance already covered, so the chain stays within the original reach.
 */
using UnityEngine;
public class PhysicsCast
{
    /// <summary>
    /// Chooses which hits count: OnlyTrigger accepts colliders with isTrigger set, OnlyCollider
    /// accepts those without it, and BothTriggerAndCollider accepts any collider.
    /// BothTriggerAndCollider is the default for every overload.
    /// </summary>
    public enum ColliderType
    {
        BothTriggerAndCollider,
        OnlyTrigger,
        OnlyCollider
    }
    /// <summary>
    /// 进行下一次计算的间隔单位
    /// </summary>
    public static float nextCastIntervalDistance = 0.001f;
    /// <summary>
    /// 检查碰撞体类型是否符合要求
    /// </summary>
    /// <param name="collider"></param>
    /// <param name="colliderType"></param>
    /// <returns></returns>
    public static bool CheckColliderType(Collider collider, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        bool result = false;
        // A null collider is rejected for every type, BothTriggerAndCollider included.
        if (collider != null)
        {
            if (colliderType == ColliderType.BothTriggerAndCollider
            || (colliderType == ColliderType.OnlyCollider && collider.isTrigger == false)
            || (colliderType == ColliderType.OnlyTrigger && collider.isTrigger == true))
            {
                result = true;
            }
        }
        return result;
    }
    public static bool Raycast(Ray ray, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(ray, out hitInfo, colliderType);
    }
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        // Without maxDistance the search has no length bound. The chain ends only at a miss or at
        // an accepted hit, with one extra cast for each rejected collider along the line.
        bool result = Physics.Raycast(ray, out hitInfo);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                // Restarting past the hit keeps the same surface from being hit again. With
                // OnlyCollider and a trigger 3 units out, the next cast starts 3.001 units along
                // the ray. Whatever that cast returns, hitInfo included, becomes this call's
                // result.
                return Raycast(new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction), out hitInfo, colliderType);
            }
        }
        // Reached on a miss, returning false, or on an accepted hit, returning true with hitInfo
        // from this cast.
        return result;
    }
    public static bool Raycast(Ray ray, float maxDistance, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(ray, out hitInfo, maxDistance, colliderType);
    }
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        bool result = Physics.Raycast(ray, out hitInfo, maxDistance);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                // The distance already covered is spent first. With maxDistance 10 and a rejected
                // hit 4 units out, the next cast gets 6.
                maxDistance -= (hitInfo.point - ray.origin).magnitude;
                return Raycast(new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction), out hitInfo, maxDistance, colliderType);
            }
        }
        return result;
    }
    public static bool Raycast(Ray ray, float maxDistance, int layerMask, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(ray, out hitInfo, maxDistance, layerMask, colliderType);
    }
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        // The same layerMask is applied to every cast in the chain, so only colliders on its
        // layers are ever examined or stepped past.
        bool result = Physics.Raycast(ray, out hitInfo, maxDistance, layerMask);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                maxDistance -= (hitInfo.point - ray.origin).magnitude;
                return Raycast(new Ray(hitInfo.point + ray.direction.normalized * nextCastIntervalDistance, ray.direction), out hitInfo, maxDistance, layerMask, colliderType);
            }
        }
        return result;
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(origin, direction, out hitInfo, colliderType);
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        bool result = Physics.Raycast(origin, direction, out hitInfo);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                // The step uses the normalized direction, so it is nextCastIntervalDistance long
                // whatever the magnitude of direction.
                return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo, colliderType);
            }
        }
        return result;
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(origin, direction, out hitInfo, maxDistance, colliderType);
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        bool result = Physics.Raycast(origin, direction, out hitInfo, maxDistance);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                // Distance is measured from this call's origin, which in a recursive call is the
                // previous cast's restart point.
                maxDistance -= (hitInfo.point - origin).magnitude;
                return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo, maxDistance, colliderType);
            }
        }
        return result;
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        RaycastHit hitInfo;
        return Raycast(origin, direction, out hitInfo, maxDistance, layerMask, colliderType);
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, ColliderType colliderType = ColliderType.BothTriggerAndCollider)
    {
        bool result = Physics.Raycast(origin, direction, out hitInfo, maxDistance, layerMask);
        if (result)
        {
            if (!CheckColliderType(hitInfo.collider, colliderType))
            {
                maxDistance -= (hitInfo.point - origin).magnitude;
                return Raycast(hitInfo.point + direction.normalized * nextCastIntervalDistance, direction, out hitInfo, maxDistance, layerMask, colliderType);
            }
        }
        return result;
    }
}
