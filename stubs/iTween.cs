// Stand-in for iTween: a small working replacement with only the calls the game makes (Hash, MoveBy,
// MoveTo, RotateBy, ScaleTo, ShakePosition). Each tween is a component of its object that moves a value
// linearly (no easing) from where it is to its target over "time" seconds (1 s where not given) after
// "delay"; loopType "pingPong" goes back and forth for ever; "onComplete" is sent to the object at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string property;
    bool relative;
    float factor;
    Hashtable args;
    Vector3 from, to;
    float elapsed, delay;
    bool begun;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveBy(GameObject target, Hashtable args) => Add(target, args, "localPosition", true, 1);
    public static void MoveTo(GameObject target, Hashtable args) => Add(target, args, "position", false, 1);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
    public static void RotateBy(GameObject target, Hashtable args) => Add(target, args, "eulerAngles", true, 360);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Add(target, Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time), "localScale", false, 1);
    // Jitters the position by up to the amounts, then puts it back.
    public static void ShakePosition(GameObject target, Hashtable args) => Add(target, args, "shake", true, 1);

    static void Add(GameObject target, Hashtable args, string property, bool relative, float factor)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.property = property;
        tween.relative = relative;
        tween.factor = factor;
        tween.delay = Read(args, "delay", 0);
    }

    static float Read(Hashtable args, string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;

    Vector3 Value
    {
        get => property == "localPosition" ? transform.localPosition : property == "localScale" ? transform.localScale
            : property == "eulerAngles" ? transform.eulerAngles : transform.position;
        set
        {
            if (property == "localPosition") transform.localPosition = value;
            else if (property == "localScale") transform.localScale = value;
            else if (property == "eulerAngles") transform.eulerAngles = value;
            else transform.position = value;
        }
    }

    void Update()
    {
        delay -= Time.deltaTime;
        if (delay > 0)
            return;
        if (!begun)
        {
            begun = true;
            from = Value;
            Vector3 start = relative ? new Vector3() : from;
            Vector3 amount = new Vector3(Read(args, "x", start.x), Read(args, "y", start.y), Read(args, "z", start.z)) * factor;
            to = relative && property != "shake" ? from + amount : amount;
        }
        elapsed += Time.deltaTime;
        float time = Read(args, "time", 1);
        float t = Math.Min(elapsed / time, 1);
        if (property == "shake")
            Value = t < 1 ? from + new Vector3(to.x * (UnityEngine.Random.value * 2 - 1), to.y * (UnityEngine.Random.value * 2 - 1), to.z * (UnityEngine.Random.value * 2 - 1)) : from;
        else
            Value = from + (to - from) * t;
        if (t < 1)
            return;
        if ("pingPong".Equals(args["loopType"]))
        {
            (from, to) = (to, from);
            elapsed = 0;
            return;
        }
        if (args["onComplete"] is string message)
            gameObject.SendMessage(message);
        Destroy(this);
    }
}
