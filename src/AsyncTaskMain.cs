/// <summary>
/// Holds one main task's id, progress and state from a reply; taskMainTabs builds the TaskMain row
/// for taskId on first read and keeps it.
/// </summary>
public class AsyncTaskMain : CCAsyncNetEntity { 
	[CCAsyncResponse]
	public int taskId;
	[CCAsyncResponse]
	public int progress;
	[CCAsyncResponse]
	public TaskMainState state;
	[CCIgnore]
	public TaskMain taskMainTabs{ 
		get{ 
			if(taskMain_== null){ 
				taskMain_ = CCEntityFactory.create<TaskMain>(taskId); 
			} 
			return taskMain_; 
		}
	}
	private TaskMain taskMain_;
}
