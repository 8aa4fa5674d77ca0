using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// What the handlers share: a table from command id to the IChatListener callback it reaches.
// A callback's Message parameter gets the message; the other parameters are read from it in order
// (an array is a byte count then its elements).
public abstract class MessageHandler
{
    protected static IChatListener listenner;
    Dictionary<sbyte, MethodInfo> table = new Dictionary<sbyte, MethodInfo>();

    public static void setListenner(IChatListener listener) { listenner = listener; }

    // n: the parameter count, for a callback name that is overloaded
    protected void on(sbyte id, string callback, int n = -1)
    {
        table[id] = typeof(IChatListener).GetMethods().Single(m => m.Name == callback && (n < 0 || m.GetParameters().Length == n));
    }

    public virtual bool processMessage(Message msg)
    {
        MethodInfo m;
        if (!table.TryGetValue(msg.command, out m)) return false;
        object[] args = m.GetParameters().Select(p => read(msg, p.ParameterType)).ToArray();
        m.Invoke(listenner, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    static object read(Message msg, Type t)
    {
        if (t == typeof(Message)) return msg;
        if (t == typeof(string)) return msg.ReadUTF();
        if (t == typeof(int)) return msg.ReadInt();
        if (t == typeof(short)) return msg.ReadShort();
        if (t == typeof(sbyte)) return msg.ReadByte();
        if (t == typeof(bool)) return msg.ReadBoolean();
        Array a = Array.CreateInstance(t.GetElementType(), msg.ReadByte());
        for (int i = 0; i < a.Length; i++) a.SetValue(read(msg, t.GetElementType()), i);
        return a;
    }

    public void onDisConnect() { listenner.onDisConnect(); }
    public void onConnectionFail() { listenner.onConnectionFail(); }
}
