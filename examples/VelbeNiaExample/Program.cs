// Reads the library's shared password as a caller does and prints it.
System.Console.WriteLine(VelbeNia.License.password);
