/// <summary>
/// Holds one daily task's id, progress and state from a reply; taskDailyTabs builds the TaskDaily
/// row for taskId on first read and keeps it.
/// </summary>
public class AsyncTaskDaily : CCAsyncNetEntity { 
	[CCAsyncResponse]
	public int taskId;
	[CCAsyncResponse]
	public int progress;
	[CCAsyncResponse]
	public TaskDailyState state;
	[CCIgnore]
	public TaskDaily taskDailyTabs{ 
		get{ 
			if(taskDaily_== null){ 
				taskDaily_ = CCEntityFactory.create<TaskDaily>(taskId); 
			} 
			return taskDaily_; 
		}
	}
	private TaskDaily taskDaily_;
}
