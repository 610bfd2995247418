/*
 * Runs queued callbacks one at a time, spacing them by scaled frame time counted in Update. Play
 * calls its callback immediately when nothing is running or waiting, and otherwise enqueues the
 * pair. Update starts the next queued item once deltaTime reaches playTime. playTime starts at 0,
 * so each queued item runs on the following Update until End raises the spacing to 0.7 seconds and
 * re-enables the component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class InvokeQueue : MonoBehaviour {
    class InvokQueueData
    {
        public object inData;
        public Action<object> invoke;
    }
    private Queue<InvokQueueData> queueInvoke = new Queue<InvokQueueData>();
    private bool isRuning = false;
    private float playTime = 0;
    private float deltaTime = 0;
    public void Play(object inData,Action<object> invoke)
    {
        // On the idle path a null invoke is dropped without marking the queue as running.
        if (queueInvoke.Count == 0 && !isRuning)
        {
            if (invoke != null)
            {
                deltaTime = 0;
                isRuning = true;
                invoke(inData);
            }
        }
        else
        {
            InvokQueueData data = new InvokQueueData();
            data.inData = inData;
            data.invoke = invoke;
            queueInvoke.Enqueue(data);
        }
    }

    public void End()
    {
        playTime = 0.7f;
        enabled = true;
    }

    public void Update()
    {
        if (isRuning)
        {
            deltaTime += Time.deltaTime;
            if (deltaTime >= playTime)
            {
                isRuning = false;
                if (queueInvoke.Count > 0)
                {
                    InvokQueueData data = queueInvoke.Dequeue();
                    deltaTime = 0;
                    isRuning = true;
                    data.invoke(data.inData);
                }
            }
        }
    }
}
