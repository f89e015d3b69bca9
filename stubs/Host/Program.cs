// Stand-in for the phone: reads one command a line from standard input and prints the page after each.
using System;

var phone = new Host.Phone();
Console.Write(phone.Show());
string line;
while ((line = Console.ReadLine()) != null)
    Console.Write(phone.Do(line));
