export LD_LIBRARY_PATH := $(CURDIR)/stubs

stubs/libole32.so: stubs/invocr.c
	cc -shared -fPIC -o $@ $<

test: stubs/libole32.so
	dotnet test tests

.PHONY: test
