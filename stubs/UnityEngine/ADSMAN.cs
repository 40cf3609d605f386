// Stand-in for ADSMAN, the ad manager: ads are not rebuilt, so showing one only prints "ad".
public static class ADSMAN {
    public static void showad_withloading(float a, float b, float c, float d) {
        Console.WriteLine("ad");
    }
}
