internal struct ObjectPair {
    public object First;
    public object Second;
}
