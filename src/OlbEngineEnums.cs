namespace Velbeza.Shared
{
	/// <summary>
	/// Values the engine passes to the managed callbacks.
	/// </summary>
	public class OlbEngineEnums
	{
		/// <summary>
		/// The phase argument of the transfer callback.
		/// </summary>
		public enum Progress
		{
			/// <summary>
			/// A whole file is being compressed into the store, or decompressed out of it.
			/// </summary>
			PROGRESS_COMPRESS_OR_DECOMPRESS_FILE = 3
		}
	}
}
