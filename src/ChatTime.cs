/*
 * Shows a chat entry's time: loadData keeps the ChatData and writes its getCCTime text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatTime: MonoBehaviour
{
    [SerializeField]
    protected Text timeText_;
    private ChatData   data_;

    public virtual void loadData(ChatData data)
    {
        data_ = data;
        timeText_.text = data.getCCTime();
    }
}
