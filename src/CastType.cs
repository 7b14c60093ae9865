public enum CastType {
	Target,
	Area,
	Self
}
