namespace Host { static class Program { static int Main() { return 0; } } }
