/*
 * Creates the single T once in the static constructor; new() requires a public parameterless
 * constructor.
 */
namespace JalraZo.Pattern
{
	public abstract class Singleton<T> where T : class, new()
	{
		protected static readonly T _instance;
		
		static Singleton()
		{
			_instance = new T();
		}
		
		protected Singleton()
		{
			
		}
		
		public static T Instance
		{
			get 
			{
				return _instance; 
			}
		}
	}
}
