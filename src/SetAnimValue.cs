/*
 * Sets one animator bool once. Start copies the current value into newBoolValue, so nothing
 * happens until newBoolValue is changed; then the new value is written and this component removed.
 */
using UnityEngine;

public class SetAnimValue : MonoBehaviour
{
    Animator anim;
    [Header("name of value to change")]
    public string animatorValue;
    [Header("value to change to")]
    public bool newBoolValue;
    void Start()
    {
        anim = GetComponent<Animator>();

        newBoolValue = anim.GetBool(animatorValue);
    }

    void Update()
    {
        if(newBoolValue != anim.GetBool(animatorValue))
        {
            anim.SetBool(animatorValue, newBoolValue);
            Destroy(this);
        }
    }

}
