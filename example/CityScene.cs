public static class CityScene { public static void Build() { } }
