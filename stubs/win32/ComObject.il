// Stand-in for a COM class that managed classes extend (ComImport, GuidAttribute("201D9F55-5B1B-4028-84DC-FF2BCCEEF5E0")):
// the base of the running-object table and its enumerator (Ole32.cs). Written in IL so that its
// constructor is an ordinary one; built with ilasm into ComObject.dll.
.assembly extern mscorlib { .publickeytoken = (B7 7A 5C 56 19 34 E0 89) .ver 4:0:0:0 }
.assembly ComObject { .ver 1:0:0:0 }
.module ComObject.dll

.class public auto ansi import beforefieldinit BelveToStubs.ComObject extends [mscorlib]System.Object
{
	.custom instance void [mscorlib]System.Runtime.InteropServices.GuidAttribute::.ctor(string) = ( 01 00 24 32 30 31 44 39 46 35 35 2D 35 42 31 42 2D 34 30 32 38 2D 38 34 44 43 2D 46 46 32 42 43 43 45 45 46 35 45 30 00 00 )

	.method public hidebysig specialname rtspecialname instance void .ctor() cil managed
	{
		ldarg.0
		call instance void [mscorlib]System.Object::.ctor()
		ret
	}
}
