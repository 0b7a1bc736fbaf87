/*
 * Holds compile-time string constants naming the assembly, its product, and its description base.
 */
using System.Reflection;

internal class AssemblyRef {
	internal const string AssemblyName = @"LordeDex.DragDrop.v23.1";
	internal const string AssemblyProduct = @"Infragistics Ultimate";
	internal const string AssemblyDescriptionBase = @"DragDrop Library for WPF";
}
