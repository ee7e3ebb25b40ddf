namespace xproject
{
    /// <summary>
    /// 实例池接口，被赋予实例池能力的类需要实现的接口。
    /// </summary>
	public interface IInstancePoolObject
	{
        //由实例池进行分配时调用
		void OnAlloc();
        
        //由实例池进行回收时调用
        void OnRelease();
	}
}
