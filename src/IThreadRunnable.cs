/// <summary>
/// Declares a single Run method for work handed to threads.
/// </summary>
public interface IThreadRunnable
{
  void Run();
}
