using UnityEngine;

public class SpringDampenMethod : MonoBehaviour
{
    /// <summary>
    /// Exponential damping done in 1 ms steps. For example, strength 100 gives friction 0.9, and dt
    /// 0.016 gives 16 steps, so velocity is scaled by 0.9^16 ≈ 0.185. The return value is the
    /// integral of velocity over that time, times 0.06. Strength must stay below 1000 so that
    /// friction is above 0, or Log fails.
    /// </summary>
    public static Vector3 SpringDampenV2(ref Vector2 velocity, float strength, float deltaTime)
    {
        if (deltaTime > 1)
            deltaTime = 1; //если время упало.
        
        float friction = 1.0f - strength * 0.001f;
        int steps = Mathf.RoundToInt(deltaTime * 1000); //миллисекунды, которые прошли
        float decay = Mathf.Pow(friction, steps);
        
        Vector2 amount = velocity * ((decay - 1.0f) / Mathf.Log(friction)); //суммируем изменения скорости.
        velocity = velocity * decay; //уменьшается скорость относительно количества прошедших миллисекунд.
        return amount *0.06f;  
    }
}
