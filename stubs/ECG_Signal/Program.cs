// SKELETON (to be replaced by issue 5)
class Program { static void Main(string[] args) { } }
