/*
 * Queues broadcast messages for the marquee in a doubly linked list ordered by weight, lower
 * weights first, and plays them one at a time. Show trims the list and inserts the message with
 * InsertAscending, and starts playback only when the list was empty. After that, UIMain calls
 * PlayTele, which ShowBoardcast registers as its message-end callback. PlayTele deletes the node
 * that was playing (tempObj) and plays the new head. Current is a cursor shared by the insert,
 * delete and move methods, so callers place it with MoveFrist or MoveNext before Insert or Delete.
 */
using Sellelio.Unity.Net.Client;
using UnityEngine;

//链表
public class ListNode
{
    public ListNode Previous = null;
    public ListNode Next = null;
    /// <summary>
    /// teleQueue holds the marquee text and teleSeqQueue a sequence name played with it (empty for
    /// none). weight is the sort key: lower plays earlier.
    /// </summary>
    public string teleQueue;
    public string teleSeqQueue;
    public int weight;
    public ListNode(string teleconten, string teleSeq, int Weight)
    {
        teleQueue = teleconten;
        teleSeqQueue = teleSeq;
        weight = Weight;
    }
}

public class UITipBroadcast : MonoBehaviour 
{
    const int TELE_QUEUE_MAX = 20;
   

    /// <summary>
    /// Set in Awake, so Instance() returns null before this component wakes, and returns the last
    /// one to wake if there are several.
    /// </summary>
    private static UITipBroadcast instance;

    

    public static UITipBroadcast Instance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Node currently on the marquee. PlayTele deletes this node rather than Head, because a
    /// lighter message inserted in the meantime can become Head in front of it.
    /// </summary>
    ListNode tempObj = null;
    ListNode Head;//头结点
   
    ListNode Tail;//尾节点

    ListNode Current;//当前节点

    /// <summary>
    /// Node count; IsNull, and through it every add and delete, relies on this rather than on Head
    /// being null.
    /// </summary>
    int ListCountValue;//统计点的个数

    



    /// <summary>
    /// 播放并移除第一个公告内容
    /// </summary>

    public void PlayTele()
    {
       // The marquee is switched off first and switched on again only if a node remains after the
       // finished one is removed.
       UIMain.SetTeleEnable(false);
        DeleteFirst(()=>
        { 
	      
        //当链表的节点存在时才播放公告
        if (ListCountValue > 0)
        {
            //播货公告逻辑
            UIMain.SetTeleEnable(true);

            tempObj = Head;

            //播放公告动画
            string seq = tempObj.teleSeqQueue;
           
            if (seq != string.Empty)
            {
                // The sequence starts half a second after the text.
                Utils.Instance.DelayCall(0.5f, () =>
               {
                      //播放公告触发的动画
                      SequencerPlay.PlaySeq(seq, "@", GamePoolType.Temp, UICamera.currentCamera.transform);
                   
               }
               );
            }

            //播放公告文字
            if (UIMain.TeleAction != null)
            {
                UIMain.TeleAction(tempObj.teleQueue);
            }
        }
        
        });
    }

    public void Show(string content, string seq = "" ,int weight = 9)
    {
        //截取跑马灯链表中最前面的20条公告
        for (int i = ListCountValue - TELE_QUEUE_MAX; i >= 0; i--)
        {
            MoveFrist();
            if (Current == tempObj)
                MoveNext();
            Delete();
        }
        
        //插入到指定位置(优先级排序插入)
        InsertAscending(content, seq, weight);

        //展示并播放第一个公告
        if (ListCountValue == 1)
        {
            UIMain.SetTeleEnable(true);
            tempObj = Head;
            string seqchache = tempObj.teleSeqQueue;
            if (seqchache != string.Empty)
            {
                Utils.Instance.DelayCall(0.5f, () =>
               {
                   //播放公告触发的动画
                   SequencerPlay.PlaySeq(seq, "@", GamePoolType.Temp, UICamera.currentCamera.transform);
               });
              
            }
            if (UIMain.TeleAction != null)
                UIMain.TeleAction(tempObj.teleQueue);
        }

    }
    
    public void ShowBoardcast(ProtobufCommand comm)
    {
        HeroEraProto.BroadMsgStoC ntf = (HeroEraProto.BroadMsgStoC)comm.Object;
        if (ntf == null)
        {
            return;
        }
        // Channels map to weights 1→2, 2→3 and 3→1, so channel 3 plays before channel 1; other
        // channels are dropped.
        if (ntf.nChannel == 1)//重要
        {
            ShowBoardcast(ntf.szContent, 2);
        }
        else if (ntf.nChannel == 2)//次要
        {
            ShowBoardcast(ntf.szContent, 3);
        }
        else if (ntf.nChannel == 3)//一般
        {
            ShowBoardcast(ntf.szContent, 1);
        }
    }

    public void ShowBoardcast(string content,int Priority = 3)
    {
        //利用跑马灯的回调方法来播放公告
        if (UIMain.TeleMsgEndCallback == null)
            UIMain.TeleMsgEndCallback = PlayTele;
        
        //展示公告逻辑
        Show(content, string.Empty, Priority);
    }

    /// <summary>
    /// 创建新的公告
    /// </summary>
    public void Append(string teleContent, string teleSqe, int weight)
    {
        //创建一个点
        ListNode obj = new ListNode(teleContent, teleSqe, weight);

        if (IsNull())
        {
            Head = obj;
            Tail = obj;
        }
        else
        {
            Tail.Next = obj;
            obj.Previous = Tail;
            Tail = obj;
        }

        // Append leaves the cursor on the new tail.
        Current = obj;

        ListCountValue++;
    }

    /// <summary>
    /// 删除当前节点
    /// </summary>
    public void Delete()
    {
        if (!IsNull())
        {
            // Deleting the head moves the cursor to the new head, deleting the tail moves it to
            // the new tail, and deleting a middle node moves it to the previous node. A single
            // node takes the head branch and leaves Head and Current null.
            if (IsBof())
            {
                Head = Current.Next;
                Current = Head;
                ListCountValue--;
            }
            else if (IsEof())
            {
                Tail = Current.Previous;
                Current = Tail;
                ListCountValue--;
            }
            else
            {
                Current.Previous.Next = Current.Next;
                Current.Next.Previous = Current.Previous;
                Current = Current.Previous;
                ListCountValue--;
            }
        }
    }

    public bool IsNull()
    {
        if (ListCountValue == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool IsEof()
    {
        if (Current == Tail)
        {
            return true;
        }
        return false;
    }

    public bool IsBof()
    {
        if (Current == Head)
        {
            return true;
        }
        return false;
    }

    public int ListCount
    {
        get
        {
            return this.ListCountValue;
        }

    }

    /// <summary>
    /// 清空链表
    /// </summary>
    public void Clear()
    {
        MoveFrist();

        while (!IsNull())
        {
            Delete();
        }
    }

    /// <summary>
    /// 跳转至第一个节点
    /// </summary>
    public void MoveFrist()
    {
        Current = Head;
    }

    /// <summary>
    /// 跳转至最后一个节点
    /// </summary>
    public void MoveLast()
    {
        Current = Tail;
    }

    /// <summary>
    /// 在当前节点前插入节点
    /// </summary>
    public void Insert(string telecontent, string telesqe, int weight)
    {
        ListNode obj = new ListNode(telecontent, telesqe, weight);
        if (IsNull())
        {
            Append(telecontent, telesqe, weight);
        }
        else
        {
            // At the head the new node becomes Head; elsewhere it is linked between
            // Current.Previous and Current. Either way the cursor ends on the new node.
            if (this.IsBof())
            {
                obj.Next = Head;
                Head.Previous = obj;
                Head = obj;
                Current = Head;
                ListCountValue++;
            }
            else
            {
                obj.Next = Current;
                obj.Previous = Current.Previous;
                Current.Previous.Next = obj;
                Current.Previous = obj;
                Current = obj;
                ListCountValue++;
            }
        }
    }

    /// <summary>
    /// 获取当前节点优先级
    /// </summary>
    public int GetCurrentWeight()
    {
        return Current.weight;
    }
   
    /// <summary>
    /// 按优先级降序插入
    /// </summary>
    public void InsertAscending(string telecontent, string telesqe, int weight)
    {
        if (IsNull())
        {
            Append(telecontent, telesqe, weight);
            return;
        }

        //第一个节点
        MoveFrist();

        // The new node goes before the first node with a strictly larger weight, or at the end, so
        // equal weights queue after existing ones. With weights 1,3,3, a new 3 walks to the tail
        // and is appended, giving 1,3,3,3, while a new 2 goes before the first 3.
        if (weight < this.GetCurrentWeight())
        {
            Insert(telecontent, telesqe, weight);
            return;
        }

        while (true)
        {
            if (weight < this.GetCurrentWeight())
            {
                Insert(telecontent, telesqe, weight);
                break;
            }
            else if (IsEof())
            {
                Append(telecontent, telesqe, weight);
                break;
            }
            else
            {
                MoveNext();
                continue;
            }
        }
    }

    /// <summary>
    /// 下一个节点
    /// </summary>
    public void MoveNext()
    {
        if (!IsEof())
            Current = Current.Next;
    }

    /// <summary>
    /// 上一个节点
    /// </summary>
    public void MovePrevious()
    {
        if (!IsBof())
        {
            Current = Current.Previous;
        } 
    }

    /// <summary>
    /// 删除第一个节点
    /// </summary>
    public void DeleteFirst(VoidCallback handler)
    {
        // The cursor is placed on the playing node so that Delete removes it wherever it sits; it
        // then returns to the head before handler runs.
        Current = tempObj;
        Delete();
        MoveFrist();//移动到第一个index节点
        if(handler!=null)
        {
            handler();
        }
        

    }

}
