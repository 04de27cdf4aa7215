/// <summary>
/// Settings shared by every scene; LoadParams fills them from params.txt.
/// </summary>
public class GlobalParams {
    // 0 split-screen (one view per eye), 1 a single view.
    public static int mode = 0;
}
